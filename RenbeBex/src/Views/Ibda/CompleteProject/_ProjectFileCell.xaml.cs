/*
 * A cell view for one project file adjusts the bound file's display fields when its binding
 * context changes and exposes commands that open the file's links or raise a reject-reason popup.
 * Both open commands launch a URL through the system launcher on the main thread. The return
 * command reads the file from the cell's own binding context rather than from its parameter.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.CompleteProject
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectFileCell : ContentView
    {
        public _ProjectFileCell()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The changes are made on the bound UserProjectFile object itself. A context of any other
        /// type returns early, which also skips the base call. Exceptions are silently ignored.
        /// </summary>
        protected override void OnBindingContextChanged()
        {


            try
            {
                if (!(BindingContext is UserProjectFile projectFile))
                    return;
                // Only the one listed status name is remapped; all other names pass through
                // unchanged.
                projectFile.StatusName = projectFile.StatusName == "منشور" ? "مقبول" : projectFile.StatusName;
                // The reject reason survives only when IsDeleted prints as "True"; a null or any
                // other value clears it to an empty string.
                projectFile.AttachmentRejectReason = ((projectFile.IsDeleted == null) ? "" : ((projectFile.IsDeleted.ToString() == "True") ? projectFile.AttachmentRejectReason : ""));
            }
            catch (Exception)
            {

            }
            base.OnBindingContextChanged();
        }

        /// <summary>
        /// A new command is built on each read. A URL containing either portal host, checked
        /// case-insensitively, opens as is. Otherwise it is treated as a path, so "/f.pdf" opens
        /// under the services host.
        /// </summary>
        public IAsyncCommand<UserProjectFile> OpenAttachmentUrl => new AsyncCommand<UserProjectFile>(async (projectFile) => Device.BeginInvokeOnMainThread(async () =>
        {
            if (projectFile.AttachmentURL.ToLower().Contains("https://www.foundation-portal.example") || projectFile.AttachmentURL.ToLower().Contains("https://services.foundation-portal.example"))
                await Xamarin.Essentials.Launcher.OpenAsync(projectFile.AttachmentURL);
            else
                await Xamarin.Essentials.Launcher.OpenAsync("https://services.foundation-portal.example" + projectFile.AttachmentURL);
        }));      

           


        public IAsyncCommand<UserProjectFile> OpenProjectFileArURL => new AsyncCommand<UserProjectFile>(async (projectFile) =>
           Device.BeginInvokeOnMainThread(async () =>
           {
               if (projectFile.ProjectFileArURL.ToLower().Contains("https://www.foundation-portal.example") || projectFile.ProjectFileArURL.ToLower().Contains("https://services.foundation-portal.example"))
                   await Xamarin.Essentials.Launcher.OpenAsync(projectFile.ProjectFileArURL);
               else
                   await Xamarin.Essentials.Launcher.OpenAsync("https://services.foundation-portal.example" + projectFile.ProjectFileArURL);
           }));
        /// <summary>
        /// Opens the popup with the cell's file ID and the signed-in Ibda user's ID; the command
        /// parameter is not used.
        /// </summary>
        public IAsyncCommand<UserProjectFile> ReturnFileToStudent => new AsyncCommand<UserProjectFile>(async (projectFile) =>
        Device.BeginInvokeOnMainThread(async () =>
        {
            if (!(BindingContext is UserProjectFile _projectFile))
                return;

            await SharedStatuses.NavigationService.PushPopupAsync(new RejectReasonPopup(_projectFile.ID.Value, SharedStatuses.Ibda.IbdaUser.ID));
        }));

    }
}
