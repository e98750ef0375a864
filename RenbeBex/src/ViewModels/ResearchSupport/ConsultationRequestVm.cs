/*
 * Holds the two text inputs of a consultation request form and notifies bound views through
 * SetProperty whenever either is assigned.
 */
using Xamarin.Forms;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public class ConsultationRequestVm : ViewModelBase
    {
        #region Reactive vars
        private string searchTitle;

        public string SearchTitle
        {
            get => searchTitle;
            set => SetProperty(ref searchTitle, value);
        }

        private string requiredConsultation;

        public string RequiredConsultation
        {
            get => requiredConsultation;
            set => SetProperty(ref requiredConsultation, value);
        }

        #endregion

        /// <summary>
        /// Nothing is set here, so both values stay null until a bound view assigns them.
        /// </summary>
        public ConsultationRequestVm()
        {
        }
    }
}
