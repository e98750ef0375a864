/*
 * Eight verification states _0 to _7; each EnumMember string is its digit, so an EnumMember-aware
 * converter writes _7 as "7" and reads "7" back as _7.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace RenbeBex.Services.CompleteProfileService
{
    public enum UserVerificationType2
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

        [EnumMember(Value = @"6")]
        _6 = 6,

        [EnumMember(Value = @"7")]
        _7 = 7,

    }
}
