/*
 * Members _0 to _5 tagged with their digits as EnumMember strings, so the text "4" and the number
 * 4 denote _4.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    public enum Types
    {
        [EnumMember(Value = "0")]
        _0 = 0,

        [EnumMember(Value = "1")]
        _1 = 1,

        [EnumMember(Value = "2")]
        _2 = 2,

        [EnumMember(Value = "3")]
        _3 = 3,

        [EnumMember(Value = "4")]
        _4 = 4,

        [EnumMember(Value = "5")]
        _5 = 5,
    }
}
