/*
 * Identity categories serialized by their names; values run 1 to 5, then Visitor is 7, with no
 * member for 6.
 */
using System.Runtime.Serialization;
namespace RenbeBex.Services.CommonContracts
{
    public enum IdentityType
    {

        [EnumMember(Value = "Unverified")]
        Unverified = 1,

        [EnumMember(Value = "Citizen")]
        Citizen = 2,

        [EnumMember(Value = "Muqeem")]
        Muqeem = 3,

        [EnumMember(Value = "Bedon")]
        Bedon = 4,

        [EnumMember(Value = "GulfCitizen")]
        GulfCitizen = 5,

        [EnumMember(Value = "Visitor")]
        Visitor = 7,
    }
}
