/*
 * Holds one user-desires survey: its identifiers, name and question list, each set through
 * SetProperty for binding. It has no loading or validation logic.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddUserSurveyDesiresVm : ViewModelBase
    {
        int _userSurveyDesiresId;
        int _id;
        string _surveyName;
        ObservableCollection<UserSurveyDesiresQuestion> _userSurveyDesiresQuestions;
        public int UserSurveyDesiresId { get => _userSurveyDesiresId; set => SetProperty(ref _userSurveyDesiresId, value); }
        public int Id { get => _id; set => SetProperty(ref _id, value); }
        public string SurveyName { get => _surveyName; set => SetProperty(ref _surveyName, value); }
        /// <summary>
        /// Assigning a new collection goes through SetProperty, while adds and removes inside it
        /// are reported by the ObservableCollection's own CollectionChanged event.
        /// </summary>
        public ObservableCollection<UserSurveyDesiresQuestion> UserSurveyDesiresQuestions { get => _userSurveyDesiresQuestions; set => SetProperty(ref _userSurveyDesiresQuestions, value); }



    }
}
