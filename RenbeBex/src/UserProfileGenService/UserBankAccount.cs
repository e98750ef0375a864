/*
 * Data contracts that describe a user's bank account for JSON exchange through Newtonsoft.Json.
 * UserBankAccount holds the account, bank and beneficiary details. It nests two collections of
 * link records, UserAccountBeneficiaryType and UserAccountDepartments, and each of these carries
 * an ID, a UserBankAccontID and one value. Most properties are nullable and marked so that nulls
 * are dropped when serializing and null tokens are skipped when deserializing. A partial payload
 * therefore leaves unset fields at their defaults. Four properties lack the attribute and follow
 * the serializer's own settings instead.
 */
using System;
using System.Collections.Generic;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;

namespace UserProfileGenService
{
    /// <summary>
    /// Pairs an account with one Types value. ID is int? while UserBankAccontID is long?, so the
    /// two keys have different ranges.
    /// </summary>
    public class UserAccountBeneficiaryType
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserBankAccontID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserBankAccontID { get; set; }

        [JsonProperty("Type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Types Type { get; set; }
    }
    /// <summary>
    /// Same shape as UserAccountBeneficiaryType but holds a Department. The JSON names match the C#
    /// names, so the attributes only set null handling.
    /// </summary>
    public class UserAccountDepartments
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserBankAccontID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserBankAccontID { get; set; }

        [JsonProperty("Department", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Department Department { get; set; }

    }
    /// <summary>
    /// Every JsonProperty name here equals its C# property name. Renaming a C# property while
    /// keeping its attribute string leaves the wire format unchanged, but renaming the string
    /// breaks payload compatibility.
    /// </summary>
    public class UserBankAccount
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("User", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User User { get; set; }

        [JsonProperty("Bank", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Bank Bank { get; set; }

        [JsonProperty("BranchName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BranchName { get; set; }

        [JsonProperty("OwnerName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerName { get; set; }

        /// <summary>
        /// BeneficiaryOwnerEnglishName and FSUserTypeID have no JsonProperty and use the
        /// serializer's settings. FSUserTypeID is a plain int, so under default settings it is
        /// always written and stays 0 when absent from input.
        /// </summary>
        public string BeneficiaryOwnerEnglishName { get; set; }
        public int FSUserTypeID { get; set; }

        [JsonProperty("IBAN", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IBAN { get; set; }

        [JsonProperty("IsValid", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsValid { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("ImageURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ImageURL { get; set; }

        [JsonProperty("IsCurrent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrent { get; set; }

        [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// A null collection is left out of the output. When the token is missing on input the
        /// property stays null, not empty, so check for null before iterating.
        /// </summary>
        [JsonProperty("BenfTypes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserAccountBeneficiaryType> BenfTypes { get; set; }

        [JsonProperty("UserDepartments", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserAccountDepartments> UserDepartments { get; set; }

        [JsonProperty("Employer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Employer { get; set; }

        [JsonProperty("EducationalLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue EducationalLevel { get; set; }

        [JsonProperty("BankType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue BankType { get; set; }

        [JsonProperty("PassportNo", Required = Required.Default,NullValueHandling = NullValueHandling.Ignore)]
        public string PassportNo { get; set; }
        /// <summary>
        /// TitleType has no attribute, so a null value follows the serializer's NullValueHandling
        /// setting rather than being dropped.
        /// </summary>
        public LookupValue TitleType { get; set; }

        [JsonProperty("AccountNo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountNo { get; set; }

        [JsonProperty("BankName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BankName { get; set; }

        [JsonProperty("BankAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BankAddress { get; set; }

        [JsonProperty("SwiftCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SwiftCode { get; set; }

        /// <summary>
        /// ABANumberSortCode also has no attribute and is serialized under its C# name with the
        /// serializer's settings.
        /// </summary>
        public string ABANumberSortCode { get; set; }

        [JsonProperty("BeneficiaryAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BeneficiaryAddress { get; set; }

        /// <summary>
        /// Country is a LookupValue, like EducationalLevel and BankType, and is left out of the
        /// output when null.
        /// </summary>
        [JsonProperty("Country", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Country { get; set; }

    }

}
