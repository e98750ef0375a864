/*
 * Puts a StudentNominationVm into the wizard container view, building it from a registration or
 * from null, or taking one already built.
 */
using RenbeBex.Services.TaarrofService;
using RenbeBex.ViewModels.Taarrof;

namespace RenbeBex.Views.Taarrof
{
    using Registration = RenbeBex.Services.TaarrofService.Registration;
    public class SelfNominationView : Service.NewWizardContainerView
    {
        /// <summary>
        /// Builds the view model with a null registration when none is given.
        /// </summary>
        public SelfNominationView() : base(new StudentNominationVm(null) { }) { }

        public SelfNominationView(Registration registration)
            : base(new StudentNominationVm(registration))
        {
        }

        public SelfNominationView(StudentNominationVm viewModel) : base(viewModel)
        {
        }
    }
}
