/*
 * Appointment slot states Available, Reserved and FinishedOrExpired, numbered 1 to 3 and
 * serialized as those names; the default value 0 matches no member.
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public enum AppointmentStatusType
    {
        /// <summary>
        /// متاحة
        /// </summary>
        [EnumMember(Value = "Available")]
        Available = 1,

        /// <summary>
        /// محجوزة
        /// </summary>
        [EnumMember(Value = "Reserved")]
        Reserved = 2,

        /// <summary>
        /// منتهيه
        /// </summary>
        [EnumMember(Value = "FinishedOrExpired")]
        FinishedOrExpired = 3
    }
}
