/*
 * A StackLayout whose child views come from its XAML, compiled at build time.
 */
using RenbeBex.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataEdit : StackLayout
    {
        /// <summary>
        /// Without InitializeComponent the layout would show no XAML-defined children.
        /// </summary>
        public _PersonalDataEdit() => InitializeComponent();
    }
}
