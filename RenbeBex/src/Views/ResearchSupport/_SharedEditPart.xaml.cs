/*
 * Builds the shared edit section of a research-support request by reading the selected service
 * from the shared status store and appending the sub-form that matches its type.
 */
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SharedEditPart : StackLayout
    {
        public _SharedEditPart()
        {
            // Loads the XAML content first, so any part added below appears after it in the stack.
            InitializeComponent();
            var SelectedService =	SharedStatuses.GetStatus<ServiceSimpleInfo>(Services.SharedStatuses.Keys.SelectedServiceKey);
            if (SelectedService.ServiceType ==ServiceType.ResearchSupportInformationRequest)
            {
                this.Children.Add(new _PersonalDataResumePart() { });
            }

            // A service type other than these two adds nothing, leaving only the XAML content.
            if (SelectedService.ServiceType == ServiceType.ResearchSupportFinancialRequest)
            {
                this.Children.Add(new _QualificationsAndCv() { });
            }
        }
    }
}
