using RenbeBex.CustomRender;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    public partial class _HasIdentityVerification : StackLayout
    {
        // The named elements that the code-built InitializeComponent (_HasIdentityVerification.Layout.cs) creates.
        private StackLayout FullName, FullNameEnglish;
        private EnhancedEntry FirstNameArabic, SecondNameArabic, ThirdNameArabic, FourthNameArabic;
    }
}
