/*
 * Carries one student's identity, contact details, progress step, exam fields, category and class
 * as settable properties, with no logic of its own.
 */
namespace RenbeBex.Services.InternationalProgramsService.Client
{
    public class StudentCategory
    {
        public long UserId { get; set; }
        public string Fullname { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string PersonalId { get; set; }
        public string Qiyas { get; set; }
        public int Step { get; set; }
        public int EvvalixExam { get; set; }
        public bool ExamRequired { get; set; }
        public int catId { get; set; }
        public string CategoryName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
    }
}
