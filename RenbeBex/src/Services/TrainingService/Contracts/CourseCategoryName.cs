/*
 * Holds a course category's numeric ID with its name and description.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    public class CourseCategoryName
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
