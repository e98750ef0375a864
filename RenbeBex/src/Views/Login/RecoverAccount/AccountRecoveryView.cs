/*
 * Account recovery wizard screen, built by passing a fresh AccountRecoveryVm to the wizard
 * container base.
 */
using RenbeBex.ViewModels.Login;
namespace RenbeBex.Views.Login.RecoverAccount
{
    public class AccountRecoveryView : Service.WizardContainerView
    {
        public AccountRecoveryView () : base(new AccountRecoveryVm())
        {
        }
    }
}
