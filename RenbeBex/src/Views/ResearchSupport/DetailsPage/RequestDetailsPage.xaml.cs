using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.ResearchSupport;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    /// <summary>
    /// A request read-only: the user data, then the parts of the request's type
    /// (SharedStatuses.CurrentServiceType, set by the caller).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestDetailsPage : ContentPage
    {
        public RequestDetailsPage(ResearchSupportBaseRequestVm vm)
        {
            // The part views added below inherit this view model as their BindingContext.
            BindingContext = vm;
            InitializeComponent();
            // The user data always comes first, and the parts for the type follow in the order
            // added.
            ContentPanel.Children.Add(new _SharedUserDataPartView());
            // Any other service type shows only the user data.
            switch (SharedStatuses.CurrentServiceType)
            {
                case ServiceType.ResearchSupportFinancialRequest:
                    ContentPanel.Children.Add(new _QualificationsAndCvView());
                    ContentPanel.Children.Add(new _FinancialRequestResearchDataView());
                    break;
                case ServiceType.ResearchSupportInformationRequest:
                    ContentPanel.Children.Add(new _PersonalDataResumeView());
                    ContentPanel.Children.Add(new _ResearchDataView());
                    break;
                case ServiceType.ResearchSupportConsultationRequest:
                    ContentPanel.Children.Add(new _ConsultationReadView());
                    break;
            }
        }
    }
}
