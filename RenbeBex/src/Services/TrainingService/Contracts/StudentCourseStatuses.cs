/*
 * Fixed status codes CRS01 to CRS07 for a student's course; the class is internal, so only this
 * assembly can refer to them.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    internal class StudentCourseStatuses
    {
        /// <summary>
        /// Plain string constants, so a status matches by text comparison, and an unknown code
        /// matches none of them.
        /// </summary>
        public const string StudentCourseStatuses_Approved = "CRS01";
        public const string StudentCourseStatuses_Suspended = "CRS02";
        public const string StudentCourseStatuses_Exempted = "CRS03";
        public const string StudentCourseStatuses_Withdrawn = "CRS04";
        public const string StudentCourseStatuses_Canceled = "CRS05";
        public const string StudentCourseStatuses_Granted = "CRS06";
        public const string StudentCourseStatuses_Relocated = "CRS07";
    }
}
