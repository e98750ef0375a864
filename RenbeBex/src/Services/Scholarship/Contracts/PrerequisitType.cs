/*
 * Prerequisite kinds Exam, Activity, University and Other, numbered 1 to 4 and serialized as those
 * names.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum PrerequisitType
    {
        [EnumMember(Value = "Exam")]
        Exam = 1,

        [EnumMember(Value = "Activity")]
        Activity = 2,

        [EnumMember(Value = "University")]
        University = 3,

        [EnumMember(Value = "Other")]
        Other = 4,
    }
}
