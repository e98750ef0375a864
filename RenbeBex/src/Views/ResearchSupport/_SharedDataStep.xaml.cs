/*
 * Builds a data step whose content panel shows one sub-view, chosen by the service type of the
 * selected service held in shared status.
 */
using RenbeBex.Services;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SharedDataStep : StackLayout
    {
        
        public _SharedDataStep()
        {
            // This must run first so that ContentPanel exists before a child is added to it.
            InitializeComponent();
            var service = SharedStatuses.GetStatus<ServiceSimpleInfo>(SharedStatuses.Keys.SelectedServiceKey);
            // For any other service type, no case matches and the panel stays empty.
            switch (service.ServiceType)
            {
                case ServiceType.ResearchSupportInformationRequest:
                    ContentPanel.Children.Add(new _PersonalDataResumePart());
                    break;
                case ServiceType.ResearchSupportFinancialRequest:
                    ContentPanel.Children.Add(new _QualificationsAndCv());
                    break;
            }
        }
    }
}
