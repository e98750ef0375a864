using System.Runtime.Serialization;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    /// <summary>
    /// Values run from 1 to 4, so 0 names no medal.
    /// </summary>
    public enum ResultDTOMedalType
    {
        /// <summary>
        /// A: بدون ميدالية 
        /// </summary>
        [EnumMember(Value = "NoMedal")]
        NoMedal = 1,

        /// <summary>
        /// B: ميدالية برونزية
        /// </summary>
        [EnumMember(Value = "Bronze")]
        Bronze = 2,



        /// <summary>
        /// С: ميدالية فضية
        /// </summary>
        [EnumMember(Value = "Silver")]
        Silver = 3,

        /// <summary>
        /// D: ميدالية ذهبية 
        /// </summary>
        [EnumMember(Value = "Gold")]
        Gold = 4
    }
}
