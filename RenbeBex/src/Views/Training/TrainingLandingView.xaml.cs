/*
 * Code-behind for a XAML view that displays a training view model which the caller has already
 * loaded.
 */
using System;
using RenbeBex.MarkupExtension;
using RenbeBex.Views.LandingView;
using RenbeBex.ViewModels.Training;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Service;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class TrainingLandingView
  {
    public TrainingLandingView(TrainingLandingVm model)
    {
      try
      {
        // Set before InitializeComponent so that bindings created while the XAML loads resolve
        // against the model straight away.
        BindingContext = model;
        InitializeComponent();
      }
      catch (Exception e) { }
    }
  }

}
