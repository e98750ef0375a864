/*
 * Shows the signed-in user's relationships, with name and ID number taken from
 * SharedStatuses.Taarrof.TaarrofUser. The constructor sets an empty collection, then fetches the
 * list and swaps in a new collection when the response check passes; the setter announces the swap
 * to bindings.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dependants 
    {
        public string FullName { get; set; } = SharedStatuses.Taarrof.TaarrofUser.FullName;
        public string NationalId { get; set; } = SharedStatuses.Taarrof.TaarrofUser.IdNumber;
        public Dependants()
        {
            RelationShips = new ObservableCollection<UsersRelationShips>();
            InitializeComponent();
            // Not awaited, so the constructor returns before the list arrives and the page first
            // shows the empty collection.
            LoadDependants();
        }

        public int Id { get; set; }

        ObservableCollection<UsersRelationShips> relationShips;
        public ObservableCollection<UsersRelationShips> RelationShips
        {
            get { return relationShips; }
            set
            {
                // The same reference means nothing changed, so no PropertyChanged is raised.
                if (value == relationShips)
                    return;

                relationShips = value;
                OnPropertyChanged();
            }
        }
        async Task LoadDependantsWithLoader()
        {

            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                await LoadDependants();
                // The 0 only satisfies the generic result type of CallServiceFunction.
                return 0;
            }, true);
        }
        private async Task LoadDependants()
        {
            var client = new UsersRelationShipsClient();
            var response = await client.GetUsersRelationShipsAsync(SharedStatuses.Taarrof.TaarrofUser.ID, null);
            // If the check fails, the current collection stays as it is.
            if(await response.CheckApiResponse(ignoredValidationStatuses: "RES00|RES-1", showErrorMessage:true))
            {
                // The list is replaced rather than filled, so the setter's notification is what
                // refreshes bindings.
                RelationShips = new ObservableCollection<UsersRelationShips>(response.ResultObject);
            }
        }
    }
}
