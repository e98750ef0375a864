/*
 * A pop-up page that lists the activity attachments passed to it and lets the user open or delete
 * one. Tapping an item opens its address in the browser, built from a fixed host prefix plus the
 * item's relative path. Deleting asks the user to confirm, calls the activity service through
 * ServiceCaller, and closes the pop-up once the response passes CheckApiResponse.
 */
using System;
using System.Collections.ObjectModel;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.CompleteProfile
{   
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ActivityAttachements : Rg.Plugins.Popup.Pages.PopupPage
    {

        ObservableCollection<ActivityAttachement> _attachements;

        public ObservableCollection<ActivityAttachement> Attachements
        {
            get => _attachements;
            set
            {
                // This is a reference comparison, so assigning the same collection instance again
                // raises no change notice.
                if (value == _attachements) return;
                _attachements = value;
                // A null name tells bindings that every property changed.
                OnPropertyChanged(null);
            }
        }
        
        public ActivityAttachements(ObservableCollection<ActivityAttachement> data)
        {
            // Set before InitializeComponent: the page is its own BindingContext, so the list
            // finds the collection when the XAML loads.
            Attachements = data;
            InitializeComponent ();
            
        }

        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public IAsyncCommand<ActivityAttachement> DeleteAttachmentCommand => new AsyncCommand<ActivityAttachement>(
            async parameter =>
            {
                // The answer is true only when the user picks the affirmative button; any other
                // choice skips the service call.
                var answer = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the request?"),TranslateExtension.Translate("Delete Request"),TranslateExtension.Translate("Yeah"),TranslateExtension.Translate("No"));

                if (answer)
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var client = new UserActivitiesClient();
                        // The pop-up closes only when the delete response passes the check;
                        // otherwise it stays open.
                        if (await (await client.DeleteUserActivityAttachmentAsync(parameter.ID,SharedStatuses.Taarrof.TaarrofUser.ID)).CheckApiResponse())
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this);
                        }

                        // The delegate must return a value, and nothing reads this one.
                        return 0;
                    },true);
                }
            });


        void ListView_ItemTapped(object  sender,ItemTappedEventArgs e)
        {
            // The launch is queued on the main thread, so the handler returns before the browser
            // opens.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Tapped items that are not attachments are ignored.
                if (e.Item is ActivityAttachement data)
                {
                    // AttachmentURL is appended as is, so a value such as "/files/a.pdf" yields
                    // the host followed by "/files/a.pdf".
                    await Launcher.OpenAsync("https://services.portal.example" + data.AttachmentURL);
                }
            });
        }
    }
}
