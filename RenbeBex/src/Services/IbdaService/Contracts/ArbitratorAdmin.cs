/*
 * Holds one arbitrator's record as plain settable properties, several typed object so whatever
 * JSON value arrives can be stored without conversion. Only IsChecked is field-backed and written
 * through the inherited SetProperty; every other property is an auto-property whose writes go
 * straight to storage.
 */
using RenbeBex.Models;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ArbitratorAdmin:NotifyPropertyChange
    {
      
		public int EducationRegionArbitratorID { get; set; }
		public int EducationRegionArbitrationCommitteeID { get; set; }
		public int UserID { get; set; }
		public bool IsAdmin { get; set; }
		public string UserFullName { get; set; }
		public string UserEmailAddress { get; set; }
		public string NameAndEmail { get; set; }
		public string UserName { get; set; }
		public string Status { get; set; }
		/// <summary>
		/// Mobile, both city names, Employer, EmployerName, Specialization, MaturityDate,
		/// CompensateFollowers and RejectReason are typed object, so a reader must check the
		/// runtime type before treating one as text or a date.
		/// </summary>
		public object Mobile { get; set; }
		public int WorkDays { get; set; }
		public int TravelFromCityID { get; set; }
		public object FromCityName { get; set; }
		public int TravelToCityID { get; set; }
		public object ToCityName { get; set; }
		public int Housing { get; set; }
		public bool HaveCompanion { get; set; }
		/// <summary>
		/// Nothing ties HaveCompanionName to HaveCompanion; the two can disagree if set separately.
		/// </summary>
		public string HaveCompanionName { get; set; }
		public object Employer { get; set; }
		public object EmployerName { get; set; }
		public object Specialization { get; set; }
		public object MaturityDate { get; set; }
		public int EducationRegionID { get; set; }
		public string EducationRegionName { get; set; }
		public string EducationRegionTrack { get; set; }
		public string Track { get; set; }
		public string TrackName { get; set; }
		public bool Gender { get; set; }
		public int MaxArbitrators { get; set; }
		public int UserBankAccountID { get; set; }
		public int EducationalLevelID { get; set; }
		public string Ticket { get; set; }
		public bool IsSentToFinance { get; set; }
		public string HousingLiving { get; set; }
		public string Rewards { get; set; }
		public object CompensateFollowers { get; set; }
		public bool AdminApprove { get; set; }
		public object RejectReason { get; set; }
		public int SendStatues { get; set; }
		public int EducationRegionArbitrationCommitteeSendID { get; set; }
		public int ProjectDomainID { get; set; }
		public string ProjectDomainName { get; set; }
		public string ProjectDomainConcatName { get; set; }
		public string UserPersonID { get; set; }
		public bool IsNondisclosureAgreement { get; set; }
		
        /// <summary>
        /// Unlike the data properties, changes to IsChecked pass through SetProperty from
        /// NotifyPropertyChange rather than a bare auto-property.
        /// </summary>
        bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
    }
}
