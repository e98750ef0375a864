/*
 * Overrides ClientBase's BaseUrl with the fixed training-courses endpoint address.
 */
namespace RenbeBex.Services.TrainingService
{
    public class TrainingCoursesClientBase : ClientBase
	{
        protected override string BaseUrl { get; } = "https://sapi.training.example/TrainingCourses";
	}
}
