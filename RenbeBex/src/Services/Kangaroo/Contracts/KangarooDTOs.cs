using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.LookupService;
using Xamarin.Forms;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    /// <summary>A venue's seats: its capacity and how many registered; the message is set by the caller.</summary>
    public class RegCountCapacityDTO
    {
        public int? Capacity { get; set; }
        public int? RegCount { get; set; }
        public string SchoolLocation { get; set; }
        public string SchoolLogo { get; set; }
        [JsonIgnore] public string RemainingMessage { get; set; }
        [JsonIgnore] public ImageSource SchoolLogoSource => string.IsNullOrEmpty(SchoolLogo) ? null : ImageSource.FromUri(new Uri(SchoolLogo));
    }

    /// <summary>A student registered by a parent or teacher.</summary>
    public class RegisteredStudentsByOtherViewModel
    {
        public long ID { get; set; }
        public string StudentName { get; set; }
        public string ExamsSchoolMsg { get; set; }
        public string RegistrationsStatusMsg { get; set; }
    }

    /// <summary>A testing body offered to coordinators.</summary>
    public class ExamsEntityDTO
    {
        public int? ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>An exam school of a coordinator (ID the venue, SchoolID the school).</summary>
    public class ExamsSchoolDTO : SchoolDTO
    {
        public int? SchoolID { get; set; }
    }

    /// <summary>How to pay a bill: a title, its steps and a link.</summary>
    public class PaymentInstructionsDTO
    {
        public string Title { get; set; }
        public List<string> PaymentInstructions { get; set; }
        public string PaymentInstructionsURL { get; set; }
    }

    /// <summary>A proxy account that a parent or teacher adds for a student.</summary>
    public class AddVerifiedUserDTO : NotifyPropertyChange
    {
        private LookupValue _nationality;
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string FamilyName { get; set; }
        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value, onChanged: () => OnPropertyChanged(nameof(IsSaudi)));
        }
        /// <summary>Nationality 1 is Saudi: no birth date is asked then.</summary>
        [JsonIgnore] public bool IsSaudi => Nationality?.Id == 1;
        public bool IsHigri { get; set; }
        public DateTime? BirthDate { get; set; }
        public string NationalID { get; set; }
        public string Mobile { get; set; }
        public long CreatedBy { get; set; }
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadNationalities => async () => await new LookupClient().GetNationalitiesAsync();
    }
}

namespace RenbeBex.Services.Kangaroo.Contracts
{
    /// <summary>The survey's service id of the contest (as ServicesEnum.kangaroo).</summary>
    public enum SurveyType { Kangaroo = 7 }
}

namespace RenbeBex.Services.Mawhoob.Contracts
{
    /// <summary>The local service ids the Mawhoob survey is kept under (as ServicesEnum.Mawhoob).</summary>
    public enum AllStaticLocalServices { Mawhoob = 4 }
}
