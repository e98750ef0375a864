/*
 * Account recovery methods numbered 0 to 5, each with an EnumMember string equal to its name, so
 * an EnumMember-aware converter writes Email as "Email" rather than 1.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using RenbeBex.Services.CompleteProfileService.Contracts;

namespace RenbeBex.Models.Login
{
    public enum RecoveryMethodType
    {
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "Email")]
        Email = 1,
        [EnumMember(Value = "Mobile")]
        Mobile = 2,
        [EnumMember(Value = "NoIdentity")]
        NoIdentity = 3,
        [EnumMember(Value = "Identity")]
        Identity = 4,
        [EnumMember(Value = "Birthdate")]
        Birthdate = 5

    }
}
