/*
 * A model with one bindable flag, IsAccepted, that raises PropertyChanged through
 * NotifyPropertyChange only when its value actually changes.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Models
{
    public class PoliciesModel : NotifyPropertyChange
    {
        private bool _isAccepted;
        public bool IsAccepted
        {
            get { return _isAccepted; }
            set { SetProperty(ref _isAccepted, value); }
        }
    }
}
