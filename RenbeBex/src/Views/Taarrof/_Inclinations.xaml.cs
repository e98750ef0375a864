/*
 * Defines a StackLayout whose content comes from its compiled XAML markup; the code-behind only
 * loads that markup when constructed.
 */
using RenbeBex.CustomRender;
using RenbeBex.Localization;
using RenbeBex.Services.TaarrofService;
using RenbeBex.Services.TaarrofService.Contracts;
using RenbeBex.ViewModels.Taarrof;
using System.Reflection.Emit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _Inclinations : StackLayout
    {
        public _Inclinations()
        {
            // Builds the children declared in the XAML; without this call the layout would have no
            // content.
            InitializeComponent();
        }
    }
}
