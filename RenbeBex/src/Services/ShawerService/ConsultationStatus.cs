using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.CodeDom.Compiler;

namespace RenbeBex.Services.ShawerService
{
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ConsultationStatus
    {
        [EnumMember(Value = "0")]
        DontCare = 0,

        [EnumMember(Value = "1")]
        Recieved = 1,

        [EnumMember(Value = "2")]
        RejectedByOrganizer = 2,

        [EnumMember(Value = "3")]
        OrganizerRequestForClarifying = 3,

        [EnumMember(Value = "4")]
        ClarifiedByUser = 4,

        [EnumMember(Value = "5")]
        WaitingForConsultant = 5,

        [EnumMember(Value = "6")]
        ConsultantReplied = 6,

        [EnumMember(Value = "7")]
        Archieved = 7,

        [EnumMember(Value = "8")]
        AddedToSelected = 8,

        [EnumMember(Value = "9")]
        Published = 9,

        [EnumMember(Value = "10")]
        UnPublished = 10,

        [EnumMember(Value = "11")]
        UnSelected = 11,

        [EnumMember(Value = "12")]
        BankDeleted = 12,

        [EnumMember(Value = "13")]
        AddedToShawer = 13,

        [EnumMember(Value = "14")]
        RemovedFromShawer = 14,

        [EnumMember(Value = "15")]
        AnswerRequestForClarify = 15,

        [EnumMember(Value = "16")]
        ConsultantAnswerClarify = 16,

        [EnumMember(Value = "17")]
        ConsultantTimeout = 17,

        [EnumMember(Value = "18")]
        OrganizerReAssign = 18,

        [EnumMember(Value = "19")]
        ConsultantReAssign = 19,

        [EnumMember(Value = "20")]
        UpdateRequest = 20,

        [EnumMember(Value = "23")]
        RepliedAndClosed = 23,

        [EnumMember(Value = "24")]
        Deleted = 24,

        [EnumMember(Value = "25")]
        Replied = 25,

        [EnumMember(Value = "26")]
        ConsultantReplyModifiedByOrganizer = 26
    }
}
