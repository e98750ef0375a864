/*
 * Activation states _0 to _5; each EnumMember string is the member's digit, so _3 maps to "3" and
 * back.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.CompleteProfileService
{
    public enum UserActivation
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
