/*
 * Registration states numbered 1 to 5 in declared order and serialized as their names; the default
 * value 0 matches no member.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum RegisterationStatus
    {
        [EnumMember(Value = "Registered")]
        Registered = 1,

        [EnumMember(Value = "Nominated")]
        Nominated = 2,

        [EnumMember(Value = "Travelled")]
        Travelled = 3,

        [EnumMember(Value = "Retired")]
        Retired = 4,

        [EnumMember(Value = "Accepted")]
        Accepted = 5,
    }
}
