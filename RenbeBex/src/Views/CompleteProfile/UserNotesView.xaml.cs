/*
 * Shows the notes of the user held in SharedStatuses.Taarrof.TaarrofUser. The constructor starts
 * the load through ServiceCaller, which asks UsersNotesClient for that user's notes. When the
 * response passes CheckApiResponse, the result replaces the bound UsersNotes collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserNotesView : ContentView
    {
        /// <summary>
        /// FullName and NationalId are copied once, when the view is created, so later changes to
        /// TaarrofUser do not show here.
        /// </summary>
        public string FullName { get; set; } = SharedStatuses.Taarrof.TaarrofUser.FullName;
        public string NationalId { get; set; } = SharedStatuses.Taarrof.TaarrofUser.IdNumber;
        private ObservableCollection<UsersNotes> usersNotes;

        public UserNotesView()
        {
            // Starts with an empty collection, so bindings have a non-null list until the load
            // finishes.
            UsersNotes = new ObservableCollection<UsersNotes>();
            InitializeComponent();
            // Not awaited, so the constructor returns before any notes arrive.
            LoadUsersNotesWithLoader();
        }
        public ObservableCollection<UsersNotes> UsersNotes
        {
            get => usersNotes;
            set
            {
                // The same instance raises no change notification.
                if (value == usersNotes) return;

                usersNotes = value;

                OnPropertyChanged(nameof(UsersNotes));
            }
        }

        private async Task LoadUsersNotesWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadUsersNotes();
                return 0;
            }, true);
        }

        private async Task LoadUsersNotes()
        {
            var client = new UsersNotesClient();
            var response = await client.GetUsersNotesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

            // A new collection is built rather than filled in place, so the setter notifies the
            // bindings. A failed check or a null result keeps the current list.
            if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1") && response.ResultObject != null)
                UsersNotes = new ObservableCollection<UsersNotes>(response.ResultObject);
        }
    }
}
