namespace RenbeBex.Services.Kangaroo.Contracts
{
    using System = global::System;
    using Xamarin.Forms;
    using Newtonsoft.Json;
    using RenbeBex.MarkupExtension;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RegistrationsToExamViewModel {

        [Newtonsoft.Json.JsonProperty("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [Newtonsoft.Json.JsonProperty("UserID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SchoolID { get; set; }

        [Newtonsoft.Json.JsonProperty("ExamsSchoolID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExamsSchoolID { get; set; }

        [Newtonsoft.Json.JsonProperty("EducationalClassesID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EducationalClassesID { get; set; }

        [Newtonsoft.Json.JsonProperty("ExamLanguageID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExamLanguageID { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemPeriodID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [Newtonsoft.Json.JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [Newtonsoft.Json.JsonProperty("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [Newtonsoft.Json.JsonProperty("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [Newtonsoft.Json.JsonProperty("Modified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }

        [Newtonsoft.Json.JsonProperty("PaymentProceduresBillsID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PaymentProceduresBillsID { get; set; }

        [Newtonsoft.Json.JsonProperty("PaymentProceduresBillsStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PaymentProceduresBillsStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("PaymentProceduresRefundsID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PaymentProceduresRefundsID { get; set; }

        [Newtonsoft.Json.JsonProperty("PaymentProceduresRefundsStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PaymentProceduresRefundsStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("RegistrationsStatusID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationsStatusID { get; set; }

        [Newtonsoft.Json.JsonProperty("AreaID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AreaID { get; set; }

        [Newtonsoft.Json.JsonProperty("EduDepID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EduDepID { get; set; }

        [Newtonsoft.Json.JsonProperty("EducationalLevelsID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EducationalLevelsID { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolTypeID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SchoolTypeID { get; set; }

        [Newtonsoft.Json.JsonProperty("AreaIDExam", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AreaIDExam { get; set; }

        [Newtonsoft.Json.JsonProperty("EduDepIDExam", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EduDepIDExam { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolTypeIDExam", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SchoolTypeIDExam { get; set; }

        [Newtonsoft.Json.JsonProperty("Grade", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Grade { get; set; }

        [Newtonsoft.Json.JsonProperty("TypeOfExamPremises", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TypeOfExamPremises { get; set; }

        [Newtonsoft.Json.JsonProperty("AreaName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AreaName { get; set; }

        [Newtonsoft.Json.JsonProperty("EduDepName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EduDepName { get; set; }

        [Newtonsoft.Json.JsonProperty("EducationalLevelsName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EducationalLevelsName { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolTypesName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolTypesName { get; set; }

        [Newtonsoft.Json.JsonProperty("AreaExamName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AreaExamName { get; set; }

        [Newtonsoft.Json.JsonProperty("EduDepExamName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EduDepExamName { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolTypesExamName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolTypesExamName { get; set; }

        [Newtonsoft.Json.JsonProperty("UserArabicFullName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserArabicFullName { get; set; }

        [Newtonsoft.Json.JsonProperty("UserCellularPhoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserCellularPhoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("UserEmailAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserEmailAddress { get; set; }

        [Newtonsoft.Json.JsonProperty("UserGender", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserGender { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolName { get; set; }

        [Newtonsoft.Json.JsonProperty("ExamsSchoolName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExamsSchoolName { get; set; }

        [Newtonsoft.Json.JsonProperty("EducationalClassesName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EducationalClassesName { get; set; }

        [Newtonsoft.Json.JsonProperty("ExamLanguageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExamLanguageName { get; set; }

        [Newtonsoft.Json.JsonProperty("CreatedByName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [Newtonsoft.Json.JsonProperty("EntitiesCoordinatorsID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EntitiesCoordinatorsID { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolLocation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolLocation { get; set; }

        [Newtonsoft.Json.JsonProperty("RegistrationsStatusName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RegistrationsStatusName { get; set; }

        [Newtonsoft.Json.JsonProperty("BillsStatusID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BillsStatusID { get; set; }

        [Newtonsoft.Json.JsonProperty("BillsStatusName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BillsStatusName { get; set; }

        [Newtonsoft.Json.JsonProperty("BillsSessionID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? BillsSessionID { get; set; }

        [Newtonsoft.Json.JsonProperty("BillingAccount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BillingAccount { get; set; }

        [JsonProperty("HasInvoice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasInvoice { get; set; }

        [JsonIgnore]
        public Color StatusColor => RegistrationsStatusID == 3 ? Color.OrangeRed : Color.DimGray;

        [JsonIgnore]
        public string InvoiceButtonText => RegistrationsStatusID == 3 ? TranslateExtension.Translate("Reissue the bill") : TranslateExtension.Translate("Bill");
    }

}
