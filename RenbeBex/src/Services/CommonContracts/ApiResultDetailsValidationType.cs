/*
 * Three validation kinds whose EnumMember strings are their digits, so _2 serializes as "2".
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace RenbeBex.Services.CommonContracts
{
    public enum ApiResultDetailsValidationType
    {
        [EnumMember(Value = @"1")]
        _1 = 1,

        [EnumMember(Value = @"2")]
        _2 = 2,

        [EnumMember(Value = @"3")]
        _3 = 3,
    }
}
