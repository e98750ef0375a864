using System.Runtime.Serialization;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;

namespace RenbeBex.Services.ShawerService
{
    /// <summary>
    /// Type
    /// </summary>
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ConsultationReplyReplyType
    {

        [EnumMember(Value = @"Reply")]
        Reply = 1,

        [EnumMember(Value = @"RequestForClarify")]
        RequestForClarify = 2,

        [EnumMember(Value = @"AnswerForClarifyRequest")]
        AnswerForClarifyRequest = 3,

    }
}
