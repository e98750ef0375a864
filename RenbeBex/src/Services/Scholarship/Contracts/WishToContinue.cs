/*
 * NotSet is 0, so a default-initialized value reads as NotSet; members serialize as their names.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum WishToContinue
    {
        [EnumMember(Value = "NotSet")]
        NotSet = 0,

        [EnumMember(Value = "Wish")]
        Wish = 1,

        [EnumMember(Value = "DontWish")]
        DontWish = 2,
    }
}
