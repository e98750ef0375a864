/*
 * Configures the base service landing page with a fixed title, no infographic or HTML
 * introduction, and a single "Tracks" command. That command creates a training view model, loads
 * its data, and then pushes a view of it wrapped in a service page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using Xamarin.Forms;

namespace RenbeBex.Views.Training
{
  public class TrainingServiceLandingPage : ServiceLandingPageBase
  {
    public override string ServiceName => "Training Courses";
    public override ImageSource InfoGraphicImage => null;
    public override string HtmlIntroduction => null;

    public override bool IsFirstLoad => true;

    public override System.Func<System.Threading.Tasks.Task<System.Collections.Generic.List<CommandData>>> LoadCommandsFunction => LoadCommands;

    public override string AlertMessage { get; set; }

    /// <summary>
    /// Returns a single entry, pairing the tracks command with its translated label.
    /// </summary>
    private async System.Threading.Tasks.Task<List<CommandData>> LoadCommands()
    {
      return new List<CommandData>()
      {
        new CommandData(ViewTracksCommand, "Tracks".Translate(), null)
      };
    }
    /// <summary>
    /// Each read of this property builds a new command instance.
    /// </summary>
    public ICommand ViewTracksCommand =>
      new AsyncCommand(async () =>
      {
        var model = new TrainingLandingVm();
        // Data is loaded before navigation, so the view opens with its content already in place.
        await model.LoadDataAsync();
        await SharedStatuses.NavigationService.PushAsync(
          new ServicePage(new TrainingLandingView(model), ServiceType.NoService)
        );
      });
  }
}
