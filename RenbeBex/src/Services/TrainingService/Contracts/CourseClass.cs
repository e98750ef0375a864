/*
 * Links a course to an educational class by ID and name; AvailableProgramCourseV2.CourseClasses
 * holds a list of these.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    public class CourseClass
    {
        public int ID { get; set; }
        public int CourseID { get; set; }
        public int EducationalClassID { get; set; }
        public string EducationalClassName { get; set; }

    }
}
