
/*
 * Bindable item for one university acceptance: a title, an accept-letter string and a selection
 * flag. Each raises change notifications through SetProperty, so list items can be toggled in
 * place.
 */
namespace RenbeBex.Models.Tamyouz
{
    public class UniversityAcceptedInModel : NotifyPropertyChange
    {

        private string _acceptLetter;
        private bool _isSelected;
        private string _title;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string AcceptLetter
        {
            get => _acceptLetter;
            set => SetProperty(ref _acceptLetter, value);
        }
    }
}
