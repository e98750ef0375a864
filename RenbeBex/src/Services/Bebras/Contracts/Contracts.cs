using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using RenbeBex.Services.CommonLookups;

namespace RenbeBex.Services.Bebras.Contracts
{
    public class Registertion
    {
        public int Id { get; set; }
        public BebrasUser User { get; set; }
        public EducationInformation EducationInformation { get; set; }
        public string StudentCode { get; set; }
        public int BillsStatusID { get; set; }
        public string BillsStatusName { get; set; }
        public BebrasUser CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string ResultMessege { get; set; }
        public BebrasUser ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// city that this student go to register self in
        /// </summary>
        public int SchoolCityId { get; set; }
        
    }

    public class BebrasUser
    {
        public long UserId { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string AltrMobile { get; set; }
        public DateTime BirthDate { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Username { get; set; }
        public string NationalID { get; set; }
        public LookUp Nationality { get; set; }
        public bool Gender { get; set; }
        public string GenderName { get; set; }
        public override String ToString()
        {
            if (!String.IsNullOrEmpty(FullName))
                return FullName;
           return "";
        }
    }
    public class EducationInformation
    {
        public int SchoolId { get; set; }
        public long EducationLogId { get; set; }
        public string SchoolName { get; set; }
        public LookUp DepartmentOffice { get; set; }
        public LookUp Area { get; set; }
        /// <summary>
        /// المرحلة التعليمية
        /// </summary>
        public LookUp EducationalLevel { get; set; }
        /// <summary>
        /// الصف التعليمي
        /// </summary>
        public LookUp EducationalGrade { get; set; }
        public LookUp SchoolCity { get; set; }
        public int ClassId { get; set; }

        public override String ToString()
        {
            if (!String.IsNullOrEmpty(SchoolName))
                return SchoolName;
            return "";
        }
    }

    public class StudentRegisterDto
    {
        public long Id { get; set; }
        public long? UserId { get; set; }
        public string StudentCode { get; set; }
        public long? CityId { get; set; }
        public long? RegionId { get; set; }
        public long? EducationAdminId { get; set; } 
        public long? EducationLevel { get; set; }
        public long? GradeId { get; set; }
        public long? SchoolTypeId { get; set; }
        public long? SchoolId { get; set; }
        public int? PaymentProceduresBillsId { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }


    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class StudentRegisterDtoResultSaveDTO 
    {
        [Newtonsoft.Json.JsonProperty("model", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public StudentRegisterDto Model { get; set; }
    
        [Newtonsoft.Json.JsonProperty("success", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Success { get; set; }
    
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }
    }
    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class InvoiceData 
    {
        [Newtonsoft.Json.JsonProperty("servicesID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ServicesID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("systemUniqueID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long SystemUniqueID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("userID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UserID { get; set; }

    }
    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class MyEncryptedData 
    {
        [Newtonsoft.Json.JsonProperty("servicesID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServicesID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("systemUniqueID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SystemUniqueID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("userID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Dt { get; set; }
    }


    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class St_PaymentBills 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("servicesID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ServicesID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("billsStatusID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int BillsStatusID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("billsStatusName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BillsStatusName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("systemUniqueID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SystemUniqueID { get; set; }

    }
    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ResultPagingDTO 
    {
        [Newtonsoft.Json.JsonProperty("pagelength", Required = Newtonsoft.Json.Required.Always)]
        public int Pagelength { get; set; }
    
        [Newtonsoft.Json.JsonProperty("recordsTotal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int RecordsTotal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("recordsFiltered", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int RecordsFiltered { get; set; }
    }


    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class StudentRegisterDtoResultListDTO 
    {
        [Newtonsoft.Json.JsonProperty("list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<StudentRegisterDto> List { get; set; }
    
        [Newtonsoft.Json.JsonProperty("resultPaging", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ResultPagingDTO ResultPaging { get; set; }

    }
    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class FilterDTO 
    {
        [Newtonsoft.Json.JsonProperty("pageIndex", Required = Newtonsoft.Json.Required.Always)]
        public int PageIndex { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pagelength", Required = Newtonsoft.Json.Required.Always)]
        public int Pagelength { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrderBy { get; set; }
    
        [Newtonsoft.Json.JsonProperty("whereCondition", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WhereCondition { get; set; }
    
        [Newtonsoft.Json.JsonProperty("nameAr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NameAr { get; set; }
    
        [Newtonsoft.Json.JsonProperty("includes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Includes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ssoUserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SsoUserId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("securityRoleId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SecurityRoleId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("userId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long UserId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ids", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<long> Ids { get; set; }
    }




    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class PresesticDTO 
    {
        [Newtonsoft.Json.JsonProperty("whereCondition", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WhereCondition { get; set; }
    
        [Newtonsoft.Json.JsonProperty("includes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Includes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("order", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Order { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pageIndex", Required = Newtonsoft.Json.Required.Always)]
        public int PageIndex { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pageSize", Required = Newtonsoft.Json.Required.Always)]
        public int PageSize { get; set; }
    }


    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class StudentRegisterDtoResultSaveListDTO 
    {
        [Newtonsoft.Json.JsonProperty("list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<StudentRegisterDto> List { get; set; }
    
        [Newtonsoft.Json.JsonProperty("success", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Success { get; set; }
    
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }
    }

    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ResultDeleteDTO 
    {
        [Newtonsoft.Json.JsonProperty("success", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Success { get; set; }
    
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }
    }

}
