/*
 * Pairs each attachment kind's AFT code with a matching _Name string. Codes do not follow
 * declaration order: TOEIC and DUOLINGO take AFT10 and AFT11 and are declared before Essay (AFT08)
 * and Resume (AFT09), while OtherExamScoreReport takes AFT12.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public static class AttachmentsFileTypes
    {
        /// <summary>
        /// AFT01 means Passport here, but the CompleteProfile class of the same name uses AFT01 for
        /// ParticipationCertificate, so the namespace in scope decides what a code means; each code
        /// has its _Name partner right after it.
        /// </summary>
        public const string Passport = "AFT01";
        public const string Passport_Name = "Passport";

        public const string StudentIdentity = "AFT02";
        public const string StudentIdentity_Name = "StudentIdentity";

        public const string GradeSchoolTranscriptOf9TH = "AFT03";
        public const string GradeSchoolTranscriptOf9TH_Name = "GradeSchoolTranscriptOf9TH";

        public const string GradeSchoolTranscriptOf10TH = "AFT04";
        public const string GradeSchoolTranscriptOf10TH_Name = "GradeSchoolTranscriptOf10TH";

        public const string TOEFLScoreReport = "AFT05";
        public const string TOEFLScoreReport_Name = "TOEFLScoreReport";

        public const string SATScoreReport = "AFT06";
        public const string SATScoreReport_Name = "SATScoreReport";

        public const string IELTSScoreReport = "AFT07";
        public const string IELTSScoreReport_Name = "IELTSScoreReport";

        public const string TOEICScoreReport = "AFT10";
        public const string TOEICScoreReport_Name = "TOEICScoreReport";

        public const string DUOLINGOScoreReport = "AFT11";
        public const string DUOLINGOScoreReport_Name = "DUOLINGOScoreReport";


        

        public const string Essay = "AFT08";
        public const string Essay_Name = "Essay";

        public const string Resume = "AFT09";
        public const string Resume_Name = "Resume";

        public const string OtherExamScoreReport = "AFT12";
        public const string OtherExamScoreReport_Name = "OtherExamScoreReport";
    }
}
