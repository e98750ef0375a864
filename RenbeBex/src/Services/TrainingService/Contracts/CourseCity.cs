/*
 * Pairs a string Key with a string Value, with no checks on either.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    public class CourseCity
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
