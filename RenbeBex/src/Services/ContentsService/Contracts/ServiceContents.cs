/*
 * Content kinds numbered 1 to 4, each serialized by EnumMember as its own name, so
 * TermsAndConditions is written as "TermsAndConditions".
 */
using System.Runtime.Serialization;

namespace RenbeBex.Services.ContentsService.Contracts
{
    public enum ServiceContents
    {
        [EnumMember(Value = "Introduction")]
        Introduction = 1,

        [EnumMember(Value = "Infograph")]
        Infograph = 2,

        [EnumMember(Value = "Instructions")]
        Instructions = 3,

        /// <summary>
        /// شروط وأحكام الإستخدام
        /// </summary>
        [EnumMember(Value = "TermsAndConditions")]
        TermsAndConditions = 4
    }
}
