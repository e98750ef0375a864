/*
 * Code-behind for a Xamarin.Forms Grid whose XAML layout is compiled at build time.
 */
namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _UniversitiesWishTo : Grid
    {
        public _UniversitiesWishTo()
        {
            // Builds the children declared in the paired XAML; without this call the grid stays
            // empty.
            this.InitializeComponent();
        }
    }
}
