/*
 * Holds one survey question's data for a view: its id, name, options type, the list of answers,
 * and the user's picks, kept both as one SelectedRadioChoise and as a
 * UserSurveyDesiresAnswersChoosed collection, plus an IsRadio flag. Every property except the two
 * index properties stores its value through ViewModelBase.SetProperty, and no setter touches any
 * other property, so callers keep selections and indexes in step.
 */
using System.Collections.ObjectModel;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class UserSurveyDesiresQuestion : ViewModelBase
    {
        private int _questionId;
        public int QuestionId
        {
            get { return _questionId; }
            set
            {
                SetProperty(ref _questionId, value);
            }
        }

        private string _questionName;
        public string QuestionName
        {
            get { return _questionName; }
            set
            {
                SetProperty(ref _questionName, value);
            }
        }

        private int _optionsTypeId;
        public int OptionsTypeId
        {
            get { return _optionsTypeId; }
            set
            {
                SetProperty(ref _optionsTypeId, value);
            }
        }

        /// <summary>
        /// Backing field for IsRadio, whose property sits at the end of the class.
        /// </summary>
        private bool _isRadio;
        private ObservableCollection<UserSurveyDesiresAnswer> _userSurveyDesiresAnswers;
        public ObservableCollection<UserSurveyDesiresAnswer> UserSurveyDesiresAnswers
        {
            get { return _userSurveyDesiresAnswers; }
            set
            {
                SetProperty(ref _userSurveyDesiresAnswers, value);
            }
        }

        private UserSurveyDesiresAnswer _selectedRadioChoise;
        public UserSurveyDesiresAnswer SelectedRadioChoise
        {
            get { return _selectedRadioChoise; }
            set
            {
                SetProperty(ref _selectedRadioChoise, value);
            }
        }
        /// <summary>
        /// Auto-property: assigning it bypasses SetProperty, and nothing here updates it when
        /// SelectedRadioChoise changes.
        /// </summary>
        public int SelectedRadioChoiseIndex { get; set; }

        private ObservableCollection<UserSurveyDesiresAnswer> _userSurveyDesiresAnswersChoosed;
        public ObservableCollection<UserSurveyDesiresAnswer> UserSurveyDesiresAnswersChoosed
        { 
            get { return _userSurveyDesiresAnswersChoosed; }
            set
            {
                SetProperty(ref _userSurveyDesiresAnswersChoosed, value);
            }
        }
        /// <summary>
        /// Like SelectedRadioChoiseIndex, it bypasses SetProperty; it stays null until assigned.
        /// </summary>
        public ObservableCollection<int> UserSurveyDesiresAnswersChoosedIndexs { get; set; }

        public bool IsRadio
        {
            get { return _isRadio; }
            set
            {
                SetProperty(ref _isRadio, value);
            }
        }
    }
}
