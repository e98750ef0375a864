using RenbeBex.MarkupExtension;
using RenbeBex.Services;

namespace RenbeBex.ViewModels.Home
{
    /// <summary>The side menu's header: the signed-in user's greeting, or the sign-in button.</summary>
    public class HomeMenuVm : ViewModelBase
    {
        public bool IsUserLogin => SharedStatuses.Ibda.IbdaUser != null;

        public string UserLoginMessage => IsUserLogin
            ? string.Format("Welcome {0}".Translate(), SharedStatuses.Ibda.IbdaUser.FirstName)
            : "Welcome".Translate();
    }
}
