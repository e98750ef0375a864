/*
 * Declares Newtonsoft.Json data classes for graduate study types, years, groups, instances,
 * certificate templates, prizes, scientific fields and user statuses. Every property has a
 * JsonProperty attribute whose key matches the property name, with Required.Default and
 * NullValueHandling.Ignore. On read, a missing key or a JSON null leaves the property at its
 * default without throwing; on write, a null property is left out of the output. The classes refer
 * to each other by reference: an Instance holds years, a system, scientific fields and
 * transactions, while templates, prizes, scientific fields and user statuses point back to an
 * Instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService;

/// <summary>
/// Carries only an optional ID and Name. For example, {"ID":3} fills ID with 3 and leaves Name
/// null, and serializing that object writes only the "ID" key because Name is null.
/// </summary>
public class GraduateStudiesType
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }
}

/// <summary>
/// Has the same ID and Name shape as GraduateStudiesType, with Name as text. A separate class keeps
/// the two lookups from being mixed up when assigned.
/// </summary>
public class GraduationYear
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }
}

/// <summary>
/// Unlike the two lookup classes above, this one also records creation metadata and a free-text
/// Details field. Each of these is nullable, so a partial payload is read without error.
/// </summary>
public class GregorianYear
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    /// <summary>
    /// Name is a nullable integer here, not a string as in most sibling classes. A numeric JSON
    /// value such as 5 binds directly. A non-numeric string cannot be converted to an integer, so
    /// Newtonsoft.Json throws while reading it.
    /// </summary>
    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? Name { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    /// <summary>
    /// A nested JSON object is read into a User instance. When CreatedBy is null it is omitted on
    /// write instead of appearing as "CreatedBy": null.
    /// </summary>
    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    [JsonProperty("Details", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Details { get; set; }
}

/// <summary>
/// Its Parent property is typed as Group, so groups can nest to any depth in the JSON. Each level
/// carries its own audit fields and system list.
/// </summary>
public class Group
{
    /// <summary>
    /// A null Parent marks a group with no parent in the payload, and the key is then dropped on
    /// write. No depth limit is applied by this class.
    /// </summary>
    [JsonProperty("Parent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Group Parent { get; set; }

    /// <summary>
    /// Typed as the ICollection interface. When Newtonsoft.Json reads a JSON array into it, the
    /// library creates a concrete list. An empty array produces an empty collection that is written
    /// back as [], while a null collection is left out.
    /// </summary>
    [JsonProperty("Systems", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<RassedSystem> Systems { get; set; }

    [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Updated { get; set; }

    [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User UpdatedBy { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    /// <summary>
    /// ID is a plain int, not int?, unlike ID in most other classes in this set. A missing key or a
    /// JSON null leaves it at 0, because null values are ignored on read. On write a 0 is still
    /// emitted, since an int is never null.
    /// </summary>
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("Details", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Details { get; set; }
}

/// <summary>
/// Holds the settings of one instance in a single wide object. This includes verification flags,
/// eligibility ranges, per-transaction limits, dependency options, related collections and a set of
/// precomputed counts. Every flag and number is nullable, so the payload can give any subset of
/// them.
/// </summary>
public class Instance
{
    [JsonProperty("EnglishName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string EnglishName { get; set; }

    [JsonProperty("ShortName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ShortName { get; set; }

    [JsonProperty("NameWithShort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string NameWithShort { get; set; }

    /// <summary>
    /// The boolean settings are nullable, so three states are kept apart: true, false, and absent.
    /// An absent or null flag stays null rather than turning into false. It is then omitted on
    /// write, which lets a caller see which flags the payload actually set.
    /// </summary>
    [JsonProperty("IsRegistrationSeparateStep", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRegistrationSeparateStep { get; set; }

    [JsonProperty("IsEmailVerificationRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsEmailVerificationRequired { get; set; }

    [JsonProperty("IsMobileVerificationRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsMobileVerificationRequired { get; set; }

    [JsonProperty("IsRelatedToPrizes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRelatedToPrizes { get; set; }

    [JsonProperty("IsRelatedToCertificates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRelatedToCertificates { get; set; }

    [JsonProperty("IsRelatedToTransactionCategories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRelatedToTransactionCategories { get; set; }

    [JsonProperty("IsBacklog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsBacklog { get; set; }

    /// <summary>
    /// The EducationalYears and GregorianYear objects are nested by reference. Each one is
    /// serialized inline as a full JSON object, including its own nested members, and not as a bare
    /// ID.
    /// </summary>
    [JsonProperty("EducationalYear", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public EducationalYears EducationalYear { get; set; }

    [JsonProperty("GregorianYear", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GregorianYear GregorianYear { get; set; }

    [JsonProperty("WebsiteURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string WebsiteURL { get; set; }

    [JsonProperty("Logo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public RassedDocument Logo { get; set; }

    [JsonProperty("BusinessOwner", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User BusinessOwner { get; set; }

    [JsonProperty("PublishingDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? PublishingDate { get; set; }

    [JsonProperty("OperatingState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public OperatingState OperatingState { get; set; }

    [JsonProperty("Gender", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public RassedGender Gender { get; set; }

    /// <summary>
    /// AgeFrom and AgeTo are independent nullable integers. This class does not check that AgeFrom
    /// is at most AgeTo, so a payload with AgeFrom 18 and AgeTo 12 is stored exactly as given.
    /// </summary>
    [JsonProperty("AgeFrom", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? AgeFrom { get; set; }

    [JsonProperty("AgeTo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? AgeTo { get; set; }

    [JsonProperty("VerificationTypes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<UserVerificationType> VerificationTypes { get; set; }

    [JsonProperty("BeneficiaryType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public BeneficiaryType BeneficiaryType { get; set; }

    [JsonProperty("IsTeamRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsTeamRequired { get; set; }

    /// <summary>
    /// These limits are plain nullable numbers with no range checks here. A null value means the
    /// payload gave no limit, and it is left out when the object is written.
    /// </summary>
    [JsonProperty("MaxUsersPerTransaction", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? MaxUsersPerTransaction { get; set; }

    [JsonProperty("MaxTransactionsPerUser", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? MaxTransactionsPerUser { get; set; }

    [JsonProperty("IsUserEducationalDataRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsUserEducationalDataRequired { get; set; }

    [JsonProperty("IsTransactionsAllowParalledWorkflows", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsTransactionsAllowParalledWorkflows { get; set; }

    [JsonProperty("IsObjectFromUserRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsObjectFromUserRequired { get; set; }

    [JsonProperty("TitleTypeOfTransaction", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TitleTypeOfTransaction TitleTypeOfTransaction { get; set; }

    [JsonProperty("TransactionViewURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string TransactionViewURL { get; set; }

    [JsonProperty("IsDependOnOtherInstances", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsDependOnOtherInstances { get; set; }

    [JsonProperty("IsDependenceOnOtherRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsDependenceOnOtherRequired { get; set; }

    [JsonProperty("IsDependenceOnOtherOneToOne", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsDependenceOnOtherOneToOne { get; set; }

    [JsonProperty("OrderID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? OrderID { get; set; }

    [JsonProperty("System", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public RassedSystem System { get; set; }

    [JsonProperty("ScientificFields", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<InstanceScientificField> ScientificFields { get; set; }

    /// <summary>
    /// Transactions and TransactionsRevised are two separate collections of the same element type.
    /// Each is read from its own JSON key, and nothing in this class moves items between them.
    /// </summary>
    [JsonProperty("Transactions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<Transaction> Transactions { get; set; }

    [JsonProperty("TransactionsRevised", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<Transaction> TransactionsRevised { get; set; }

    /// <summary>
    /// These counts are stored fields, not values computed from the collections above. A payload
    /// can carry a count without the matching collection, and the two may disagree.
    /// </summary>
    [JsonProperty("PhasesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? PhasesCount { get; set; }

    [JsonProperty("StatusesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? StatusesCount { get; set; }

    [JsonProperty("ScientificFieldsCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ScientificFieldsCount { get; set; }

    [JsonProperty("StatusTransitionsCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? StatusTransitionsCount { get; set; }

    [JsonProperty("PrizesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? PrizesCount { get; set; }

    [JsonProperty("DependenciesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? DependenciesCount { get; set; }

    [JsonProperty("TransactionCategoriesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? TransactionCategoriesCount { get; set; }

    [JsonProperty("UserStatusesCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? UserStatusesCount { get; set; }

    [JsonProperty("WorkflowsCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? WorkflowsCount { get; set; }

    [JsonProperty("UserStats", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public UserStats UserStats { get; set; }

    [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Updated { get; set; }

    [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User UpdatedBy { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    /// <summary>
    /// Like Group.ID, this is a non-nullable int. It reads as 0 when the key is absent or null, and
    /// it is always present in serialized output.
    /// </summary>
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("Details", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Details { get; set; }
}

/// <summary>
/// Describes a certificate template tied to an Instance. Its variables are kept in the collection
/// under the JSON key "MyProperty". The audit fields here are identical to those on Group and
/// Instance.
/// </summary>
public class InstanceCertificateTemplate
{
    /// <summary>
    /// Both the property name and the JSON key are "MyProperty", so the incoming JSON must use
    /// exactly that key for the variables to bind. An absent key leaves the collection null.
    /// </summary>
    [JsonProperty("MyProperty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<InstanceCertificateTemplateVariable> MyProperty { get; set; }

    /// <summary>
    /// This points back to the owning Instance. When a template is read from a prize, the instance
    /// can appear both here and in InstancePrize.Instance as separate nested objects.
    /// </summary>
    [JsonProperty("Instance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Instance Instance { get; set; }

    [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Updated { get; set; }

    [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User UpdatedBy { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("Details", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Details { get; set; }
}

/// <summary>
/// A named template variable that wraps a CertificateTemplatePublicVariable. It has creation audit
/// fields only, with no Updated or UpdatedBy.
/// </summary>
public class InstanceCertificateTemplateVariable
{
    [JsonProperty("PublicVariable", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public CertificateTemplatePublicVariable PublicVariable { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("Details", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Details { get; set; }
}

/// <summary>
/// Links a Prize to an Instance and may carry an amount of money, a currency and a certificate
/// template. It has full create and update audit fields.
/// </summary>
public class InstancePrize
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Prize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Prize Prize { get; set; }

    /// <summary>
    /// Money is a nullable double, and the currency is held separately in MoneyCurrency. Because
    /// each is nullable on its own, a payload may set the amount without a currency, or the
    /// reverse, and this class accepts both.
    /// </summary>
    [JsonProperty("Money", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public double? Money { get; set; }

    [JsonProperty("MoneyCurrency", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public PrizeMoneyCurrency MoneyCurrency { get; set; }

    [JsonProperty("Instance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Instance Instance { get; set; }

    [JsonProperty("CertificateTemplate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public InstanceCertificateTemplate CertificateTemplate { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Updated { get; set; }

    [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User UpdatedBy { get; set; }
}

/// <summary>
/// A join between an Instance and a SystemScientificField, with creation audit data only. It is the
/// element type of Instance.ScientificFields.
/// </summary>
public class InstanceScientificField
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("Instance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Instance Instance { get; set; }

    [JsonProperty("SystemScientificField", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public SystemScientificField SystemScientificField { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }
}

/// <summary>
/// Attaches a UserStatus to an Instance. It can mark the status as an achievement with a
/// description, link it to a prize, and carry a set of StatusTag entries.
/// </summary>
public class InstanceUserStatus
{
    [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ID { get; set; }

    [JsonProperty("UserStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public UserStatus UserStatus { get; set; }

    /// <summary>
    /// IsAchievement and AchievementDescription are set independently. The class does not require a
    /// description when the flag is true, and it does not clear the description when the flag is
    /// false.
    /// </summary>
    [JsonProperty("IsAchievement", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsAchievement { get; set; }

    [JsonProperty("AchievementDescription", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string AchievementDescription { get; set; }

    [JsonProperty("IsRelatedToPrize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRelatedToPrize { get; set; }

    /// <summary>
    /// An absent Tags key leaves this null instead of an empty collection. Code reading it
    /// therefore has to handle null as well as an empty list.
    /// </summary>
    [JsonProperty("Tags", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<StatusTag> Tags { get; set; }

    [JsonProperty("Instance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Instance Instance { get; set; }

    [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Created { get; set; }

    [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User CreatedBy { get; set; }

    [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? Updated { get; set; }

    [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public User UpdatedBy { get; set; }
}
