/*
 * Provides a project-file cell view with two commands that open a file link with the device
 * launcher. Links already containing one of the two portal host URLs open as given, and any other
 * value gets the services host prepended.
 */
namespace RenbeBex.Views.Ibda.CompleteProject {
    using System;
    using System.Linq;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _FileTemplateCell : global::Xamarin.Forms.ContentView {
        
        public _FileTemplateCell() {
            this.InitializeComponent();
        }
        
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
        }

        /// <summary>
        /// Each read of this property builds a new command instance rather than returning a shared
        /// one.
        /// </summary>
        public RenbeBex.Helpers.IAsyncCommand<string> OpenLink
        {
            get
            {
                return new RenbeBex.Helpers.AsyncCommand<string>(
                   async (fileLink) => {

                       // The launch is queued on the main thread, so the command's task finishes
                       // before the link actually opens.
                       Device.BeginInvokeOnMainThread(async () =>
                   {
                       // Lowercasing makes the host match case-insensitive, and Contains accepts
                       // the host anywhere in the string.
                       if (fileLink.ToLower().Contains("https://www.portal.example") || fileLink.ToLower().Contains("https://services.portal.example"))
                       {
                           await Launcher.OpenAsync(fileLink);
                       }
                       else
                       {
                           // A relative path such as /docs/a.pdf is appended directly after the
                           // services host, with no separator added.
                           await Launcher.OpenAsync("https://services.portal.example" + fileLink);
                       }
                   });

                   });
            }
        }

        public RenbeBex.Helpers.IAsyncCommand<RenbeBex.Services.IbdaService.ProjectFile> OpenProjectFileArURL
        {
            get
            {
                return new RenbeBex.Helpers.AsyncCommand<RenbeBex.Services.IbdaService.ProjectFile>(
                   async (projectFile) => {

                       Device.BeginInvokeOnMainThread(async () =>
                   {
                       // Same rule as OpenLink, applied to the project file's ArabicFilePath.
                       if (projectFile.ArabicFilePath.ToLower().Contains("https://www.portal.example") || projectFile.ArabicFilePath.ToLower().Contains("https://services.portal.example"))
                       {
                           await Launcher.OpenAsync(projectFile.ArabicFilePath);
                       }
                       else
                       {
                           await Launcher.OpenAsync("https://services.portal.example" + projectFile.ArabicFilePath);
                       }

                   });

                   });
            }
        }
    }
}
