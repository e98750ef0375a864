using RenbeBex.Services.CommonLookups;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RenbeBex.Services.Bebras
{
    [GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class APIResult 
    {
        [JsonProperty("ResultCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ResultCode { get; set; }
    
        [JsonProperty("ResultMessage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ResultMessage { get; set; }
    
        [JsonProperty("MoreDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MoreDetails { get; set; }
    
        [JsonProperty("ValidatonDictionary", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string, string> ValidatonDictionary { get; set; }
    
        [JsonProperty("ResultObject", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object ResultObject { get; set; }
    
    
    }
    public class BebrasRegistertion
    {
        public int Id { get; set; }

        public BebrasUser User { get; set; }
        public EducationInformation EducationInformation { get; set; }
        public string StudentCode { get; set; }
        public int BillsStatusID { get; set; }
        public string BillsStatusName { get; set; }
        public BebrasUser CreatedBy { get; set; }

        public string ResultMessege { get; set; }
        public BebrasUser ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// city that this student go to register self in
        /// </summary>
        public int SchoolCityId { get; set; }
        /// <summary>
        /// استخدمها لعرض الفاتوره او لمشاهدتها او الذهاب للدفع الكترونيا
        /// استخدمها كملاحظه 
        /// </summary>
        public long? BillsSessionID { get; set; }
        public bool UserCanPay
        {
            get
            {
                var hasInvoic = HasInvoice;
                return (hasInvoic.HasValue && hasInvoic == false && BillsStatusID != 2);
            }
        }
        public string BillingAccount { get; set; } 
        public bool? HasInvoice { get; set; } 
        public int RegistrationsStatusID { get; set; } 
        public double AmountMoney { get; set; } 
    }

    [GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class BebrasUser 
    {
        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }
    
        [JsonProperty("FullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }
    
        [JsonProperty("FirstName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }
    
        [JsonProperty("SecondName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SecondName { get; set; }
    
        [JsonProperty("ThirdName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ThirdName { get; set; }
    
        [JsonProperty("LastName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }
    
        [JsonProperty("Email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }
    
        [JsonProperty("Mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }
    
        [JsonProperty("AltrMobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AltrMobile { get; set; }
    
        [JsonProperty("BirthDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? BirthDate { get; set; }
    
        [JsonProperty("Phone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }
    
        [JsonProperty("Address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }
    
        [JsonProperty("Username", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [JsonProperty("NationalID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NationalID { get; set; }
    
        [JsonProperty("Nationality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Nationality { get; set; }

        [JsonProperty("Gender", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Gender { get; set; }
    
        [JsonProperty("GenderName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GenderName { get; set; }
    }
    [GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class EducationInformation
    {
        [JsonProperty("SchoolId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolId { get; set; }
    
        [JsonProperty("EducationLogId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? EducationLogId { get; set; }
    
        [JsonProperty("SchoolName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolName { get; set; }
    
        [JsonProperty("DepartmentOffice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp DepartmentOffice { get; set; }
    
        [JsonProperty("Area", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Area { get; set; }
    
        [JsonProperty("EducationalGrade", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp EducationalGrade { get; set; }
    
        [JsonProperty("SchoolCity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolCity { get; set; }
    
        [JsonProperty("ClassId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ClassId { get; set; }
    }

   
}
