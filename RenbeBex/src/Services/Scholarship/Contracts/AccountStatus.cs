/*
 * Active is 1 and InActive 2, even though InActive is declared first.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum AccountStatus
    {
        [EnumMember(Value = "InActive")]
        InActive = 2,

        [EnumMember(Value = "Active")]
        Active = 1,
    }
}
