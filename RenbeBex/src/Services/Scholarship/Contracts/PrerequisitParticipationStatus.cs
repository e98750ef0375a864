/*
 * Participation states: NoSet is -1 and Saved through Incorrect are 1 to 4, each serialized by
 * EnumMember as its name.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum PrerequisitParticipationStatus
    {
        [EnumMember(Value = "NoSet")]
        NoSet = -1,

        [EnumMember(Value = "Saved")]
        Saved = 1,

        [EnumMember(Value = "Sent")]
        Sent = 2,

        [EnumMember(Value = "Correct")]
        Correct = 3,

        [EnumMember(Value = "Incorrect")]
        Incorrect = 4,
    }
}
