/*
 * Code-behind for a StackLayout whose content is declared in compiled XAML.
 */
using RenbeBex.ViewModels.Mawhoob;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _ChangeExamList : StackLayout
    {
        public _ChangeExamList()
        {
            // Loads the XAML-declared children into this layout.
            InitializeComponent();
        }
    }
}
