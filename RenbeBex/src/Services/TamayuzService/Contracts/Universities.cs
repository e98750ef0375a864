using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    /// <summary>
    /// A university offered to the student. UniversityId is the university's own id; Id the row
    /// that links it to the registration. IsSelected is the screen's tick, IsOldSelected what the
    /// server already holds.
    /// </summary>
    public class Universities : RenbeBex.Models.NotifyPropertyChange
    {
        bool _isSelected;
        string _acceptanceLetterUrl;
        public int? Id { get; set; }
        public int? UniversityId { get; set; }
        public string UniversityArabicName { get; set; }
        public string UniversityEnglishName { get; set; }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public bool IsOldSelected { get; set; }
        public string AcceptanceLetterUrl { get => _acceptanceLetterUrl; set => SetProperty(ref _acceptanceLetterUrl, value); }
    }

    /// <summary>A university that accepted the student; also the rows of the desired step.</summary>
    public class UserAcceptedUniversity : RenbeBex.Models.NotifyPropertyChange
    {
        bool _isSelected;
        LookupValue _specialization;
        public int? ID { get; set; }
        public Universities University { get; set; }
        public string AcceptanceLetterURL { get; set; }
        public long? CreatedBy { get; set; }
        public int? RegistrationID { get; set; }
        public int? SystemPeriodID { get; set; }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public bool IsOldSelected { get; set; }
        public LookupValue Specialization { get => _specialization; set => SetProperty(ref _specialization, value); }
    }

    /// <summary>The university the student chose to study at, with the chosen major.</summary>
    public class UserDesiredUniversity
    {
        public int? ID { get; set; }
        public Universities University { get; set; }
        public int? SpecializationID { get; set; }
        public string Specialization { get; set; }
        public long? CreatedBy { get; set; }
        public int? RegistrationID { get; set; }
        public int? SystemPeriodID { get; set; }
    }
}
