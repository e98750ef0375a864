using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Client;
using RenbeBex.Services.CompleteProfileService.Contracts;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.CompleteProfile
{
    /// <summary>The school (public education) part of an education entry; Saudi Arabia is country 1, "Another" is -1.</summary>
    public class SchoolEducationVm : NotifyPropertyChange
    {
        LookupValue _country, _area, _city, _educationRegion, _educationalLevel, _school, _educationalClass, _graduationYear;
        string _otherCountry, _otherCity, _otherSchool, _graduationCertificateUrl, _secondaryDegree;
        bool _saudiaIsSelected, _isOtherCountry;
        /// <summary>
        /// One choice sets both flags. Null clears both.
        /// </summary>
        public LookupValue Country { get => _country; set { SetProperty(ref _country, value); SaudiaIsSelected = value?.Id == 1; IsOtherCountry = value?.Id == -1; } }
        public LookupValue Area { get => _area; set => SetProperty(ref _area, value); }
        public LookupValue City { get => _city; set => SetProperty(ref _city, value); }
        public LookupValue EducationRegion { get => _educationRegion; set => SetProperty(ref _educationRegion, value); }
        public LookupValue EducationalLevel { get => _educationalLevel; set => SetProperty(ref _educationalLevel, value); }
        public LookupValue School { get => _school; set => SetProperty(ref _school, value); }
        public LookupValue EducationalClass { get => _educationalClass; set => SetProperty(ref _educationalClass, value); }
        public LookupValue GraduationYear { get => _graduationYear; set => SetProperty(ref _graduationYear, value); }
        public string OtherCountry { get => _otherCountry; set => SetProperty(ref _otherCountry, value); }
        public string OtherCity { get => _otherCity; set => SetProperty(ref _otherCity, value); }
        public string OtherSchool { get => _otherSchool; set => SetProperty(ref _otherSchool, value); }
        public string GraduationCertificateUrl { get => _graduationCertificateUrl; set => SetProperty(ref _graduationCertificateUrl, value); }
        public string SecondaryDegree { get => _secondaryDegree; set => SetProperty(ref _secondaryDegree, value); }
        public bool SaudiaIsSelected { get => _saudiaIsSelected; set => SetProperty(ref _saudiaIsSelected, value); }
        public bool IsOtherCountry { get => _isOtherCountry; set => SetProperty(ref _isOtherCountry, value); }
    }

    /// <summary>The university part of an education entry; the graduate studies part adds its own members.</summary>
    public class UnivertsityEducation : NotifyPropertyChange
    {
        LookupValue _universityStudyType, _universityType, _country, _city, _university, _specialization, _universityJoiningYear, _graduationYear, _studyYear, _maxDegree;
        string _scholarshipsSide, _otherCountry, _otherCity, _otherUniversity, _otherSpecialization, _accurateSpecialization, _graduationCertificateUrl, _degree;
        bool _isScholarshipsSide, _isOtherCountry, _isOtherCity, _isOtherUniversity, _isOtherSpecialization;
        /// <summary>
        /// Ids 2 and 3 are UniversityStudyTypeEnum's OutSideKingdom and InsideKingdom. Either shows
        /// the scholarship side; null hides it.
        /// </summary>
        public LookupValue UniversityStudyType { get => _universityStudyType; set { SetProperty(ref _universityStudyType, value); IsScholarshipsSide = value?.Id == 2 || value?.Id == 3; } }
        public LookupValue UniversityType { get => _universityType; set => SetProperty(ref _universityType, value); }
        /// <summary>
        /// Id -1 is "Another" and shows the free-text field. City, University and Specialization
        /// follow the same rule.
        /// </summary>
        public LookupValue Country { get => _country; set { SetProperty(ref _country, value); IsOtherCountry = value?.Id == -1; } }
        public LookupValue City { get => _city; set { SetProperty(ref _city, value); IsOtherCity = value?.Id == -1; } }
        public LookupValue University { get => _university; set { SetProperty(ref _university, value); IsOtherUniversity = value?.Id == -1; } }
        public LookupValue Specialization { get => _specialization; set { SetProperty(ref _specialization, value); IsOtherSpecialization = value?.Id == -1; } }
        public LookupValue UniversityJoiningYear { get => _universityJoiningYear; set => SetProperty(ref _universityJoiningYear, value); }
        public LookupValue GraduationYear { get => _graduationYear; set => SetProperty(ref _graduationYear, value); }
        public LookupValue StudyYear { get => _studyYear; set => SetProperty(ref _studyYear, value); }
        public LookupValue MaxDegree { get => _maxDegree; set => SetProperty(ref _maxDegree, value); }
        public string ScholarshipsSide { get => _scholarshipsSide; set => SetProperty(ref _scholarshipsSide, value); }
        public string OtherCountry { get => _otherCountry; set => SetProperty(ref _otherCountry, value); }
        public string OtherCity { get => _otherCity; set => SetProperty(ref _otherCity, value); }
        public string OtherUniversity { get => _otherUniversity; set => SetProperty(ref _otherUniversity, value); }
        public string OtherSpecialization { get => _otherSpecialization; set => SetProperty(ref _otherSpecialization, value); }
        public string AccurateSpecialization { get => _accurateSpecialization; set => SetProperty(ref _accurateSpecialization, value); }
        public string GraduationCertificateUrl { get => _graduationCertificateUrl; set => SetProperty(ref _graduationCertificateUrl, value); }
        public string Degree { get => _degree; set => SetProperty(ref _degree, value); }
        public bool IsScholarshipsSide { get => _isScholarshipsSide; set => SetProperty(ref _isScholarshipsSide, value); }
        public bool IsOtherCountry { get => _isOtherCountry; set => SetProperty(ref _isOtherCountry, value); }
        public bool IsOtherCity { get => _isOtherCity; set => SetProperty(ref _isOtherCity, value); }
        public bool IsOtherUniversity { get => _isOtherUniversity; set => SetProperty(ref _isOtherUniversity, value); }
        public bool IsOtherSpecialization { get => _isOtherSpecialization; set => SetProperty(ref _isOtherSpecialization, value); }
    }

    /// <summary>
    /// Inherits every university member, including its "Another" flags.
    /// </summary>
    public class GraduateStudiesEducation : UnivertsityEducation
    {
        LookupValue _graduateStudiesType;
        string _postGraduateProgramName, _graduationDegree;
        public LookupValue GraduateStudiesType { get => _graduateStudiesType; set => SetProperty(ref _graduateStudiesType, value); }
        public string PostGraduateProgramName { get => _postGraduateProgramName; set => SetProperty(ref _postGraduateProgramName, value); }
        public string GraduationDegree { get => _graduationDegree; set => SetProperty(ref _graduationDegree, value); }
    }

    /// <summary>One answer option of a survey question.</summary>
    public class UserSurveyDesiresAnswer : NotifyPropertyChange
    {
        bool _isSelected;
        public int AnswerId { get; set; }
        public string Option { get; set; }
        /// <summary>
        /// Ties the option to its question, so answers from several questions can share one list.
        /// </summary>
        public int SurveyDesireQuestionId { get; set; }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        /// <summary>
        /// Controls that show the item as text show Option.
        /// </summary>
        public override string ToString() => Option;
    }

    /// <summary>One example of an area of excellence.</summary>
    public class Example : NotifyPropertyChange
    {
        string _exampleText, _url;
        public int Id { get; set; }
        public string ExampleText { get => _exampleText; set => SetProperty(ref _exampleText, value); }
        public string Url { get => _url; set => SetProperty(ref _url, value); }
    }

    /// <summary>A row of the experience attachments popup.</summary>
    public class ProfessionalSkillAttachementsVm
    {
        public int Id { get; set; }
        public string AttachementName { get; set; }
        public string AttachementStatus { get; set; }
        public string AttachementUrl { get; set; }
    }

    /// <summary>The contact data form: the user's own data (read only) and the contacts record.</summary>
    public class ContactInfoVm : NotifyPropertyChange
    {
        /// <summary>
        /// The user's own fields below have no change notification. They must be set before
        /// binding, or the screen will not update.
        /// </summary>
        string _workNumber, _parentNumber, _firstContactPhone, _secondContactPhone, _firstEmail, _secondEmail, _webSite, _facebookAccount, _twitterAccount, _flickrAccount, _linkedinAccount;
        public long Id { get; set; }
        public long CreatedBy { get; set; }
        public string Fullname { get; set; }
        public string IdentificationNumber { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string WorkNumber { get => _workNumber; set => SetProperty(ref _workNumber, value); }
        public string ParentNumber { get => _parentNumber; set => SetProperty(ref _parentNumber, value); }
        public string FirstContactPhone { get => _firstContactPhone; set => SetProperty(ref _firstContactPhone, value); }
        public string SecondContactPhone { get => _secondContactPhone; set => SetProperty(ref _secondContactPhone, value); }
        public string FirstEmail { get => _firstEmail; set => SetProperty(ref _firstEmail, value); }
        public string SecondEmail { get => _secondEmail; set => SetProperty(ref _secondEmail, value); }
        public string WebSite { get => _webSite; set => SetProperty(ref _webSite, value); }
        public string FacebookAccount { get => _facebookAccount; set => SetProperty(ref _facebookAccount, value); }
        public string TwitterAccount { get => _twitterAccount; set => SetProperty(ref _twitterAccount, value); }
        public string FlickrAccount { get => _flickrAccount; set => SetProperty(ref _flickrAccount, value); }
        public string LinkedinAccount { get => _linkedinAccount; set => SetProperty(ref _linkedinAccount, value); }

        /// <summary>The filled e-mails must be e-mail addresses; an alert names the wrong ones.</summary>
        public static async Task<bool> ValidateContactInfo(ContactInfoVm vm)
        {
            var wrong = new[] { vm.FirstEmail, vm.SecondEmail }.Where(e => !string.IsNullOrWhiteSpace(e) && !Regex.IsMatch(e, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")).ToList();
            if (wrong.Count == 0) return true;
            // One alert, one line per wrong address, in first-then-second order.
            await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(string.Join("\n", wrong.Select(e => "Invalid email".Translate() + ": " + e)), "Error".Translate(), "OK".Translate());
            return false;
        }
    }

    /// <summary>Interests of one type (its tags), or the list of them (Interests).</summary>
    public class InterestsVm : NotifyPropertyChange
    {
        LookupValue _interestingType;
        ObservableCollection<UserTags> _tagsList = new ObservableCollection<UserTags>();
        ObservableCollection<InterestsVm> _interests;
        public LookupValue InterestingType { get => _interestingType; set => SetProperty(ref _interestingType, value); }
        /// <summary>
        /// Only replacing the collection raises TagsString. Adding, removing or editing a tag does
        /// not.
        /// </summary>
        public ObservableCollection<UserTags> TagsList { get => _tagsList; set { SetProperty(ref _tagsList, value); OnPropertyChanged(nameof(TagsString)); } }
        public ObservableCollection<InterestsVm> Interests { get => _interests; set => SetProperty(ref _interests, value); }
        /// <summary>The filled tags joined by commas, null when there is none.</summary>
        public string TagsString => TagsList?.Any(t => !string.IsNullOrWhiteSpace(t.TagName)) == true ? string.Join(",", TagsList.Where(t => !string.IsNullOrWhiteSpace(t.TagName)).Select(t => t.TagName.Trim())) : null;
        /// <summary>
        /// A new tag takes the current type's Id, or 0 when no type is chosen.
        /// </summary>
        public ICommand AddTagCommand => new Command(() => TagsList.Add(new UserTags { InterestingTyepsID = InterestingType?.Id ?? 0 }));
        public Func<Task<LookupListResultG>> LoadInterestingTypes => async () =>
        {
            var result = await new UserInterestsClient().GetInterestingTypesAsync();
            // No answer or no list gives null. Otherwise the code, message and list are copied
            // into the picker's result type.
            return result?.ResultObject == null ? null : new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, ResultMessage = result.ResultMessage };
        };
    }

    /// <summary>An organization the user may share data with (IsFavorite), or the list of them.</summary>
    public class OrganizationFavoriteVm : NotifyPropertyChange
    {
        bool _isFavorite;
        ObservableCollection<OrganizationFavoriteVm> _organizationFavorites;
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string Description { get; set; }
        public bool IsFavorite { get => _isFavorite; set => SetProperty(ref _isFavorite, value); }
        public ObservableCollection<OrganizationFavoriteVm> OrganizationFavorites { get => _organizationFavorites; set => SetProperty(ref _organizationFavorites, value); }

        /// <summary>The user's choices, one per organization.</summary>
        public async Task<List<OrganizationFavoriteVm>> LoadOrganizationFavorites()
        {
            // Reads the Taarrof user, not the Ibda user used by the account screens.
            var response = await new UserOrganizationFavoritesClient().GetUserOrganizationFavoritesAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            // A failed check or an empty answer both give an empty list, so callers never get
            // null.
            if (!await SharedCommands.CheckApiResponse(response, "RES00|RES-1") || response.ResultObject == null) return new List<OrganizationFavoriteVm>();
            return response.ResultObject.Select(c => new OrganizationFavoriteVm
            {
                Id = c.ID, OrganizationId = c.CurrentOrganizationID, OrganizationName = c.UserOrganizations?.Name,
                Description = c.UserOrganizations?.Description, IsFavorite = c.IsFavorite == true
            }).ToList();
        }
    }

    // The education lookups' Ids (a namespace RenbeBex.Enum would hide System.Enum in all of RenbeBex).
    /// <summary>Study level Ids of the education lookups, named by the level before them (2 university, 3 graduate studies).</summary>
    public enum StudyLevelEnum { Grade_12 = 2, UniverstiyOrCollege = 3 }
    /// <summary>
    /// These values must equal the lookup Ids that the services send.
    /// </summary>
    public enum EducationStatusEnum { Current = 1 }
    /// <summary>
    /// The values 2 and 3 are also checked directly in UnivertsityEducation.UniversityStudyType.
    /// </summary>
    public enum UniversityStudyTypeEnum { OutSideKingdom = 2, InsideKingdom = 3 }
    public enum UniversityTypeEnum { International = 1, Local = 2 }
}
