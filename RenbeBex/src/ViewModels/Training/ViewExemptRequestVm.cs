/*
 * Backs a page that shows an exemption fee request. It wraps a nested ExemptionRequestVm built
 * from a registration, a track id and the request, exposes the current user, and offers a back
 * command that pops the page.
 */
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TrainingService.Contracts;
using Xamarin.Forms;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.ViewModels.Training
{
    public class ViewExemptRequestVm : ViewModelBase
    {
        private int _trackId;
        private ExemptionRequestVm _exemptionRequestVm;
        /// <summary>
        /// This default registration carries only the current user's mobile, and the constructor
        /// replaces it with the registration passed in.
        /// </summary>
        private Registeration _registration = new Registeration{User = new TrainingUser{Mobile = IbdaUser.Mobile}};

        #region Constructor

        public ViewExemptRequestVm(Registeration registeration, int trackId, ExemptFeeRequest request)
        {
            Registration = registeration;
            _trackId = trackId;
            // The nested view model receives the registration assigned just above, so both view
            // models refer to the same object.
            ExemptionRequestVm = new ExemptionRequestVm(_trackId, Registration, request);

        }
        #endregion

        #region Getters && Setters
        public ExemptionRequestVm ExemptionRequestVm
        {
            get => _exemptionRequestVm;
            set => SetProperty(ref _exemptionRequestVm, value);
        }
        public Registeration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }
        /// <summary>
        /// Returns the current IbdaUser on each read.
        /// </summary>
        public User User => IbdaUser;

        #endregion

        #region Commands
        public Command BackCommand => new Command(async () => { await NavigationService.PopAsync(); });

        #endregion
    }
}
