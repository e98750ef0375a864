/*
 * Wraps a registration in its own view model and shows it through the wizard container base view.
 */
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
    public class TamyouzUniversitiesAndScholarship : WizardContainerView
    {

        /// <summary>
        /// The view model is built inside the base call, and this class stores no registration
        /// field of its own.
        /// </summary>
        public TamyouzUniversitiesAndScholarship(Registeration registration) :base (new TamyouzUniversitiesAndScholarshipVm(registration))
        {
        }
    }
}
