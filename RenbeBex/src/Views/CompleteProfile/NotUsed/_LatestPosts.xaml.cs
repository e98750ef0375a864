/*
 * Shows up to three of the current user's most recent records from the user-data API as a bindable
 * list. The constructor sets up an empty collection, initializes the component and then starts the
 * load through the service caller. The load fetches the records, filters and sorts them, and
 * copies each kept record into a new collection that replaces the old one through the property
 * setter.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.NotUsed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _LatestPosts : StackLayout
    {
        public _LatestPosts()
        {

            // The property already holds an empty collection before the component is initialized
            // and while the load is still running.
            RassedSystemList = new ObservableCollection<UserRassedData>();
            InitializeComponent();
            // The returned task is not awaited, so the constructor returns before the records
            // arrive and the list fills in later.
            LoadAwardsWithLoader();
        }
        private ObservableCollection<UserRassedData> _rassedSystemList;
        public ObservableCollection<UserRassedData> RassedSystemList
        {
            get => _rassedSystemList;
            set
            {
                // This compares references, so assigning the same instance again raises no change
                // notification.
                if (value == _rassedSystemList)
                    return;

                _rassedSystemList = value;
                // Raising the notification lets bindings switch to the new collection; items added
                // afterwards are reported by the collection itself.
                OnPropertyChanged(nameof(RassedSystemList));
            }
        }
        /// <summary>
        /// The lambda returns 0 only to give the service function a result, and that result is
        /// discarded here.
        /// </summary>
        private async Task LoadAwardsWithLoader() => await ServiceCaller.CallServiceFunction(async () => { await LoadAwards(); return 0; }, true);
        private async Task LoadAwards()
        {
            var _ePortfolioUserClient = new EPortfolioUserClient();

            // Passes the current Taarrof user's ID and null for the other two arguments.
            var response = await _ePortfolioUserClient.GetRassedUserDataAPIV2Async(SharedStatuses.Taarrof.TaarrofUser.ID,null, null);

            // If the check fails, the list is left as it was, which is the empty collection from
            // the constructor on the first load.
            if (await SharedCommands.CheckApiResponse(response))
            {
                RassedSystemList = new ObservableCollection<UserRassedData>();
                // For example, with five records of which one has an empty title, the remaining
                // four are sorted newest first by Created and the first three are kept.
                response.ResultObject.Where(c=> !string.IsNullOrEmpty(c.Title))
                       .OrderByDescending(c => c.Created)
                       .ToList()
                       .Take(3)
                       .ForEach(c =>
                {
                    // Builds a new object field by field from the response item instead of adding
                    // the item itself.
                    RassedSystemList.Add(new UserRassedData
                    {
                        ID = c.ID,
                        CreatedBy = c.CreatedBy,
                        UpdatedBy = c.UpdatedBy,
                        Created = c.Created,
                        Title = c.Title,
                        InstanceAllowParalledWorkflows = c.InstanceAllowParalledWorkflows,
                        InstanceGregorianYearID = c.InstanceGregorianYearID,
                        InstanceGregorianYearName = c.InstanceGregorianYearName,
                        InstanceID = c.InstanceID,
                        InstanceLogoURL = c.InstanceLogoURL,
                        InstanceMaxTransactionsPerUser = c.InstanceMaxTransactionsPerUser,
                        InstanceName = c.InstanceName,
                        InstanceStatusID = c.InstanceStatusID,
                        InstanceStatusName = c.InstanceStatusName,
                        IsBase = c.IsBase,
                        IsFromRecord = c.IsFromRecord,
                        IsRelatedToPrintedCertificate = c.IsRelatedToPrintedCertificate,
                        RelativeURL = c.RelativeURL,
                        ScientificFieldID = c.ScientificFieldID,
                        ScientificFieldName = c.ScientificFieldName,
                        SystemHasScientificFields = c.SystemHasScientificFields,
                        SystemID = c.SystemID,
                        SystemIsPeriodically = c.SystemIsPeriodically,
                        SystemLogoURL = c.SystemLogoURL,
                        SystemName = c.SystemName,
                        SystemTypeID = c.SystemTypeID,
                        SystemTypeName = c.SystemTypeName,
                        TransactionID = c.TransactionID,
                        TransactionStatusID = c.TransactionStatusID,
                        TransactionStatusName = c.TransactionStatusName,
                        TransactionTitle = c.TransactionTitle,
                        TransactionTitleTypeID = c.TransactionTitleTypeID,
                        TransactionTitleTypeName = c.TransactionTitleTypeName,
                        TransactionWorkflowID = c.TransactionWorkflowID,
                        TransactionWorkflowName = c.TransactionWorkflowName,
                        Updated = c.Updated,
                        UserStatusID = c.UserStatusID,
                        UserStatusName = c.UserStatusName,
                        UserStatusUpdated = c.UserStatusUpdated
                    });
                });
            }
        }
    }
}
