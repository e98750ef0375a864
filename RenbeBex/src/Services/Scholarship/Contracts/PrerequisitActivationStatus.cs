/*
 * NoSet is -1, leaving 0 for NotActivated and 1 for Activated; each serializes as its name.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.Scholarship.Contracts
{
    public enum PrerequisitActivationStatus
    {
        [EnumMember(Value = "NoSet")]
        NoSet = -1,

        [EnumMember(Value = "Activated")]
        Activated = 1,

        [EnumMember(Value = "NotActivated")]
        NotActivated = 0,
    }
}
