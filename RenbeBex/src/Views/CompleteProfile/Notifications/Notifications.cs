/*
 * Shows the current user's notifications in a XAML StackLayout. The constructor creates an empty
 * collection, builds the XAML, then starts a load without awaiting it. The load is wrapped by
 * ServiceCaller and requests notifications for the shared user ID. It replaces the collection only
 * when the response passes the API check.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;
using RenbeBex.Services;
using Model = RenbeBex.Services.CompleteProfileService.Contracts.Notification;

namespace RenbeBex.Views.CompleteProfile.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Notifications : StackLayout
    {
        public Notifications()
        {
            NotificationsList = new ObservableCollection<Model>();
            InitializeComponent();
            // This call is not awaited, so the constructor returns before any data arrives. The
            // view updates later through the setter's change notification.
            LoadNotificationsWithLoader();
        }

        private ObservableCollection<Model> _notificationsList;

        public ObservableCollection<Model> NotificationsList
        {
            get => _notificationsList;
            set
            {
                // Assigning the same reference raises no change notification.
                if (value == _notificationsList) return;
                _notificationsList = value;
                OnPropertyChanged();
            }
        }
        async Task LoadNotificationsWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () => {
                await LoadNotifications();
                // This method discards the 0 that is returned here.
                return 0;
            });
        }
        
        async Task LoadNotifications()
        {
            //Notification
            var client = new Services.CompleteProfileService.EPortfolioUserClient();
            var response = await client.GetNotificationsForUserAsync(Services.SharedStatuses.Taarrof.TaarrofUser.ID);
            // If the check fails, the list keeps its previous contents, which are empty on the
            // first load.
            if(await SharedCommands.CheckApiResponse(response))
                NotificationsList = new ObservableCollection<Model>(response.ResultObject.ToList());
        }
    }
}
