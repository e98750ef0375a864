/*
 * Prerequisite value kinds numbered 1 to 5 and serialized as names; the DateTime member is
 * distinct from System.DateTime and is reached as PrerequisitesValuesType.DateTime.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public enum PrerequisitesValuesType
    {
        [EnumMember(Value = "Digital")]
        Digital = 1,

        [EnumMember(Value = "Text")]
        Text = 2,

        [EnumMember(Value = "DateTime")]
        DateTime = 3,

        [EnumMember(Value = "Attachments")]
        Attachments = 4,

        [EnumMember(Value = "Exams")]
        Exams = 5,
    }
}
