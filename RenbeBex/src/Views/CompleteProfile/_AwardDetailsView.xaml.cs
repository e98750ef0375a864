/*
 * Page for adding or editing one award of the signed-in user and for deleting it. The constructor
 * takes an add flag and a shared AddAwardVm, which holds every form value. Saving validates
 * through the view model, then builds a UserPrizes record from the form and the current user in
 * SharedStatuses. It inserts or updates that record through UserPrizesClient inside ServiceCaller,
 * and on an accepted response it reports success and pops the page. Deleting asks for confirmation
 * first and pops only when the server accepts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.General;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AwardDetailsView : ContentPage
    {
        public bool IsAddView { get; set; } = true;
        /// <summary>
        /// Only isAdd picks the title: "Add Prize" when adding, otherwise "Award Details".
        /// </summary>
        public AwardDetailsView(bool isAdd, AddAwardVm Vm)
        {
            AddAwardVm = Vm;
            IsAddView = isAdd;
            InitializeComponent();
            TitleBar.Title = isAdd ? TranslateExtension.Translate("Add Prize") : TranslateExtension.Translate("Award Details");
        }

        public AddAwardVm AddAwardVm { get; set; }
        private async void SaveAward_OnClicked(object sender, EventArgs e)
        {
            // The view model validates its own data; a false result stops here, before any service
            // call or loading indicator.
            var validationResult =await AddAwardVm.ValidateAwardData(AddAwardVm);
            if(!validationResult)
                return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                // In add mode CreatedBy is the current user and UpdatedBy is null; in edit mode
                // CreatedBy keeps the value loaded into the view model and UpdatedBy becomes the
                // current user.
                var userPrize = new UserPrizes
                {
                    ID = AddAwardVm.Id,
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    FullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                    OrganizaionName = AddAwardVm.OrganizaionName,
                    PrizeDate = AddAwardVm.PrizeDate,
                    CreatedBy = IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddAwardVm.CreatedBy,
                    UpdatedBy = IsAddView ? (int?) null : SharedStatuses.Taarrof.TaarrofUser.ID,
                    CertificateURL = AddAwardVm.CertificateUrl,
                    
                };

                // A selected Id of -1 stands for a prize typed by the user. Any other Id, say 5,
                // sends a Prize with ID 5 and its name and description; -1 sends only
                // OtherPrizeName.
                if (AddAwardVm.SelectedPrize.Id != -1)
                {
                    userPrize.Prize = new Prizes
                    {
                        ID = AddAwardVm.SelectedPrize.Id,
                        PrizeName = AddAwardVm.SelectedPrize.Name,
                        PrizeDesc = AddAwardVm.PrizeDesc
                    };
                }
                else
                {
                    userPrize.OtherPrizeName = AddAwardVm.OtherPrizeName;
                }

                var client = new UserPrizesClient();
                // Insert or update is chosen by AddAwardVm.IsEdit, which is a separate flag from
                // the IsAddView used for CreatedBy and UpdatedBy.
                var response = !AddAwardVm.IsEdit
                    ? await client.InsertUserPrizesAsync(userPrize)
                    : await client.UpdateUserPrizesAsync(userPrize);

                // The accepted response codes go in as one pipe-separated string, with no messages
                // passed.
                var responseResult = await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02",
                    successMessage: null, errorMessage: null);

                if (responseResult)
                {
                    // The response's MoreDetails value is stored on the view model as Number.
                    AddAwardVm.Number = response.MoreDetails;

                    AddAwardVm.SuccessMessage = AddAwardVm.IsEdit
                        ? TranslateExtension.Translate("Award has been modified.")
                        : TranslateExtension.Translate("Award added successfully.");

                    // Order on success: loading popup with the message, an alert that waits for
                    // Done, the pop, then a two-second wait before the lambda returns.
                    await LoadingPopup.Show(AddAwardVm.SuccessMessage);

                    await UserDialogs.Instance.NewAlertAsync(AddAwardVm.SuccessMessage,"", TranslateExtension.Translate("Done"));
                    await NavigationService.PopAsync();

                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                // CallServiceFunction expects a result, and this value is discarded.
                return 0;
            }, isShowLoading: true);
        }

        /// <summary>
        /// The description and the visibility of the other-prize field change only when
        /// SelectedPrize's Id also appears in the Prizes list; if -1 is missing from that list,
        /// OtherPrizeVisible keeps its old value.
        /// </summary>
        private void PrizePicker_OnSelectedItemChanged()
        {
            if (AddAwardVm.SelectedPrize != null)
            {
                var SelectedItem = AddAwardVm.Prizes.FirstOrDefault(c=>c.ID == AddAwardVm.SelectedPrize.Id);
                if (SelectedItem != null)
                {
                    AddAwardVm.PrizeDesc = SelectedItem.PrizeDesc;
                    AddAwardVm.OtherPrizeVisible = AddAwardVm.SelectedPrize.Id == -1;
                }
                
            }
        }

        private async void DeleteAward_OnClicked(object sender, EventArgs e)
        {
            // Answering No ends the handler with no service call.
            var result = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete this award?"), TranslateExtension.Translate("Delete Award") ,TranslateExtension.Translate("Yeah") , TranslateExtension.Translate("No") );
            if (result)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new UserPrizesClient();
                    
                    // Only the record ID and the user ID are sent for deletion.
                    var userPrizes = new UserPrizes()
                    {
                        ID = AddAwardVm.Id,
                        UserID = SharedStatuses.Taarrof.TaarrofUser.ID
                    }; 
                    var response = await client.DeleteUserPrizesAsync(userPrizes);
                    var deleteResult = await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02",
                        successMessage: null, errorMessage: null);
                    
                    // A rejected response leaves the page open.
                    if (deleteResult)
                    {
                        await NavigationService.PopAsync();
                    }

                    return 0;
                }, isShowLoading:  true);
            }
        }
    }
}
