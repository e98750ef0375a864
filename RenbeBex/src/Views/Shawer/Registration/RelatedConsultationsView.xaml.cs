/*
 * Xamarin.Forms page that takes an array of related consultations in its constructor and exposes
 * it through a public settable property.
 */
using RenbeBex.Services.ShawerService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RelatedConsultationsView : ContentPage
    {
        public RelatedConsultation[] Consultations { get; set; }

        public RelatedConsultationsView(RelatedConsultation[] relatedConsultations)
		{
            // Set before InitializeComponent, so the array is already in place when the page's
            // XAML-defined content is created.
            Consultations = relatedConsultations;
            InitializeComponent();
        }
    }
}
