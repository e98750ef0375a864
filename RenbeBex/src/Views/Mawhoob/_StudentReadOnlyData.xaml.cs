/*
 * StackLayout whose content is defined in its XAML, compiled at build time; the constructor only
 * loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _StudentReadOnlyData : StackLayout
    {
        #region Constructors
        public _StudentReadOnlyData()
        {
            InitializeComponent();
        }
        #endregion

    }
}
