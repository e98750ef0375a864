/*
 * Kangaroo user kinds numbered 1 to 4, each serialized by EnumMember as its own name, NotAllowed
 * included.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    public enum KangarooUserType
    {
        [EnumMember(Value = "Teacher")]
        Teacher = 1,

        [EnumMember(Value = "Parent")]
        Parent = 2,

        [EnumMember(Value = "Student")]
        Student = 3,

        [EnumMember(Value = "NotAllowed")]
        NotAllowed = 4
    }
}
