/*
 * Hosts the project basic-info form as a reusable view that makes sure its registration view model
 * has a ProjectData object once bound. The constructor loads the XAML tree and hooks
 * BindingContextChanged. Two parameterless handlers each clear the domain-detail selector, but
 * only while the context is an IbdaRegistrationVm.
 */
using System;
using System.Collections.Generic;
using RenbeBex.Behaviors;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddProjectBasicInfo : ContentView
    {
        public _AddProjectBasicInfo()
        {
            try
            {
                InitializeComponent();
                // This runs on every context change, so a view model bound later also gets
                // ProjectData, while an existing one is kept rather than replaced.
                this.BindingContextChanged += (o, e) =>
                {
                    if (BindingContext is IbdaRegistrationVm vm && vm.ProjectData == null)
                    {
                        vm.ProjectData = new ViewModels.Ibda.ProjectData();
                    }
                };
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Logs and rethrows, so a failed XAML load still aborts construction.
                throw;
            }
        }

        private async void KeyValueSelection_SelectedItemChanged()
        {
            try
            {
                    if (BindingContext is IbdaRegistrationVm vm)
                {
                    // Assigning a new empty list drops detail options left from an earlier
                    // selection.
                    ProjectDomainDetailKeyValueSelection.Items = new List<LookupValue>();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void ItemPicker_SelectedItemChanged()
        {
            if (BindingContext is IbdaRegistrationVm vm)
            {
                // Same reset as the other handler; with any other binding context the selector is
                // left unchanged.
                ProjectDomainDetailKeyValueSelection.Items = new List<LookupValue>();
            }
        }
    }
}
