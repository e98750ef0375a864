using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CommonLookups;
using RenbeBex.Services.UserProfileService.Client;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Account
{
    /// <summary>The bank account form of AddBankDataView(Popup) and the wizards' bank data step: saves the current
    /// user's account and announces "BankDataSaved" (the popup closes on it, the wizard goes on; the page pops).</summary>
    public class AddBankDataVm : ViewModelBase
    {
        private readonly UserBankAccountsClient _client = new UserBankAccountsClient();
        private LookupValue _bankType;
        private string _bankName, _ownerName, _iban, _swiftCode;

        public LookupValue BankType { get => _bankType; set => SetProperty(ref _bankType, value); }
        public string BankName { get => _bankName; set => SetProperty(ref _bankName, value); }
        public string OwnerName { get => _ownerName; set => SetProperty(ref _ownerName, value); }
        public string IBAN { get => _iban; set => SetProperty(ref _iban, value); }
        public string SwiftCode { get => _swiftCode; set => SetProperty(ref _swiftCode, value); }

        /// <summary>Fills the form with the user's saved account, if any and asked; the owner's name defaults to the user's.</summary>
        public async void Initialized(bool loadSaved = true)
        {
            var user = SharedStatuses.Ibda.IbdaUser;
            // With no signed-in user nothing is filled, not even the owner name.
            if (user == null) return;
            if (loadSaved && (await new UserBankClient().GetUserBankInfoAsync(user.ID)).ResultObject is UserBankAccountDTO saved)
            {
                // Maps the service's LookUp (ID, ArabicName) to the picker's LookupValue. A
                // missing bank type gives Id 0.
                BankType = new LookupValue { Id = saved.BankType?.ID ?? 0, Name = saved.BankType?.ArabicName };
                (BankName, OwnerName, IBAN, SwiftCode) = (saved.BankName, saved.OwnerName, saved.IBAN, saved.SwiftCode);
            }
            // Runs after the load so that a saved owner name wins. Only an empty name takes the
            // user's full name.
            if (string.IsNullOrWhiteSpace(OwnerName)) OwnerName = user.FullName;
        }

        public ICommand SaveCommand => new AsyncCommand(async () =>
        {
            // Bank name and SWIFT code are optional. The type, IBAN and owner name are required.
            if (BankType == null || string.IsNullOrWhiteSpace(IBAN) || string.IsNullOrWhiteSpace(OwnerName))
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please enter all bank data.".Translate(), "OK".Translate());
                return;
            }
            // Always saved as the current account, with both CreatedBy and UpdatedBy set to the
            // user.
            var account = new UserBankAccountDTO
            {
                UserID = SharedStatuses.Ibda.IbdaUser.ID, BankName = BankName, OwnerName = OwnerName, IBAN = IBAN, SwiftCode = SwiftCode,
                BankType = new LookUp { ID = BankType.Id, ArabicName = BankType.Name }, IsCurrent = true,
                CreatedBy = SharedStatuses.Ibda.IbdaUser.ID, UpdatedBy = SharedStatuses.Ibda.IbdaUser.ID
            };
            var result = await _client.SaveAsync(account);
            if (await SharedCommands.CheckApiResponse(result, "OPP00"))
            {
                // The message is sent on every successful save. The page is popped only when
                // AddBankDataView itself is on top, so the popup and the wizard step are left to
                // the listeners.
                MessagingCenter.Send(Application.Current, "BankDataSaved");
                if (SharedStatuses.NavigationService.NavigationStack.LastOrDefault() is Views.Account.BankData.AddBankDataView)
                    await SharedStatuses.NavigationService.PopAsync();
            }
        });

        public ICommand ShowTransactionsCommand => new AsyncCommand(() => SharedStatuses.NavigationService.PushAsync(new Views.Account.BankData.UserBankTransactionsView()));
    }
}

namespace RenbeBex.Services.UserProfileService.Client
{
    public class UserBankAccountsClient : ClientBase
    {
        public Task<ApiResultG<long>> SaveAsync(UserBankAccountDTO account)
            => PostAsync<long>("/api/UserBankAccounts/Save", account, CancellationToken.None);
    }
}
