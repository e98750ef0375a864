/*
 * Bindable state of the terms step: whether the terms are accepted, and the action button text.
 */
using RenbeBex.MarkupExtension;

namespace RenbeBex.Models
{
    public class TermsAndConditions : NotifyPropertyChange
    {
        /// <summary>
        /// Translated once when the instance is built; it stays Registration until a caller sets
        /// other text.
        /// </summary>
        private string _registerOrSave = TranslateExtension.Translate("Registration");
        private bool _isAccepted;

        public string RegisterOrSave
        {
            get => _registerOrSave;
            set => SetProperty(ref _registerOrSave, value);
        }

        public bool IsAccepted
        {
            get => _isAccepted;
            set => SetProperty(ref _isAccepted, value);
        }
    }
}
