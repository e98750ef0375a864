/*
 * A StackLayout whose content is declared in XAML and compiled ahead of time by Xamarin.Forms.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _StudentAttributes : StackLayout
    {
        public _StudentAttributes()
        {
            // This call builds the XAML-declared children, so they do not exist before it runs.
            InitializeComponent();
        }
    }
}
