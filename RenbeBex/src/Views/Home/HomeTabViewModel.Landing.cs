using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.LandingView;

namespace RenbeBex.ViewModels.Home
{
    public partial class HomeTabViewModel
    {
        /// <summary>
        /// A ServiceType not listed here leaves page untouched. The caller passes null, so
        /// NavigateToService falls back to ServicePage.
        /// </summary>
        static partial void CreateLandingPage(ServiceType type, ref ServiceLandingPageBase page)
        {
            switch (type)
            {
                case ServiceType.TaarrofServiceId: page = new Views.Taarrof.TaarrofServiceLandingPage(); break;
                case ServiceType.IbdaServiceId: page = new Views.Ibda.IbdaServiceLandingPage(); break;
                case ServiceType.ScholarshipServiceId: page = new Views.Scholarship.ScholarshipServiceLandingPage(); break;
                case ServiceType.TrainingServiceId: page = new Views.Training.TrainingServiceLandingPage(); break;
                // ExamsServiceId opens the Mawhoob landing page.
                case ServiceType.ExamsServiceId: page = new Views.Mawhoob.MawhoobServiceLandingPage(); break;
                case ServiceType.ResearchSupportServiceId: page = new Views.ResearchSupport.ResearchSupportServiceLandingPage(); break;
                case ServiceType.ConsultationServiceId: page = new Views.Shawer.ShawerServiceLandingPage(); break;
                case ServiceType.TamyouzServiceId: page = new Views.Tamyouz.TamyouzServiceLandingPage(); break;
                case ServiceType.InternationalProgramsServiceId: page = new Views.Sofraa.SofaraaServiceLandingPage(); break;
                case ServiceType.KangarooServiceId: page = new Views.Kangaroo.KangarooServiceLandingPage(); break;
                case ServiceType.BebrasServiceId: page = new Views.Bebras.BebrasServiceLandingPage(); break;
            }
        }
    }
}
