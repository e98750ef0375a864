/*
 * Nomination of a student to a program, with audit fields, student type, status and the nominated
 * user. The constructor fills User and NominationStudentStatus with empty objects, so a new
 * instance does not start with either one null.
 */
using System;

namespace RenbeBex.Services.TrainingService.Contracts
{
    /// <summary>
    /// ترشيحات الطلبة
    /// </summary>
    public class NominationStudent
    {
        /// <summary>
        /// المعرف
        /// </summary>
        public int NominationStudentID { get; set; }

        public int ProgramNominationStudentID { get; set; }

        public int ProgramID { get; set; }
        
        public string ProgramName { get; set; }

        /// <summary>
        /// CreatedBy is a non-nullable long while ModifiedBy is nullable, so an unmodified record
        /// can have a null ModifiedBy, whereas CreatedBy always has a value, 0 when unset.
        /// </summary>
        public long CreatedBy { get; set; }

        /// <summary>
        /// تاريخ الإنشاء
        /// </summary>
        public DateTime Created { get; set; }

        public string CreatedByFullName { get; set; }

        public long? ModifiedBy { get; set; }

        /// <summary>
        /// تاريخ آخر تعديل
        /// </summary>
        public DateTime? Modified { get; set; }

        public string ModifiedUserFullName { get; set; }

        public bool IsSelected { get; set; }

        public string StudentType { get; set; }

        public string StudentTypeName { get; set; }


        public int UserCount { get; set; }


        public bool HasStudentCourse { get; set; }

        public TrainingUser User { get; set; }


        public Services.CommonContracts.LookupValue NominationStudentStatus { get; set; }

        /// <summary>
        /// Both nested objects are created here, so a freshly built instance has non-null User and
        /// NominationStudentStatus; assigning null later still replaces them.
        /// </summary>
        public NominationStudent() 
        {
            User = new TrainingUser();
            NominationStudentStatus = new Services.CommonContracts.LookupValue();
        }


        public string SchoolName { get; set; }

        public string PassportEnglishName { get; set; }

        /// <summary>
        /// Nullable flag, so null is a separate state from false.
        /// </summary>
        public bool? IsAquestionnaireExistsInRegistering { get; set; }
    }
}
