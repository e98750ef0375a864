/*
 * Message kinds with gaps in their numbers, Inquiry 2, Suggestion 3, Note 5 and Other 6, each
 * serialized as its name.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.UserProfileService.Contracts
{
    public enum MessageType
    {
        [EnumMember(Value = @"Inquiry")]
        Inquiry = 2,

        [EnumMember(Value = @"Note")]
        Note = 5,

        [EnumMember(Value = @"Suggestion")]
        Suggestion = 3,

        [EnumMember(Value = @"Other")]
        Other = 6
    }
}
