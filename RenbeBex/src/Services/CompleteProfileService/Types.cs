/*
 * Members _0 to _5 whose EnumMember strings are their digits, so number and serialized text always
 * match.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.CompleteProfileService
{
    public enum Types
    {
        [EnumMember(Value = @"0")]
        _0 = 0,

        [EnumMember(Value = @"1")]
        _1 = 1,

        [EnumMember(Value = @"2")]
        _2 = 2,

        [EnumMember(Value = @"3")]
        _3 = 3,

        [EnumMember(Value = @"4")]
        _4 = 4,

        [EnumMember(Value = @"5")]
        _5 = 5,
    }
}
