namespace RenbeBex.Services.TrainingService
{
    public class TrainingCoursesClientBase
	{
        /// <summary>
        /// Root address for training course requests; derived clients can reassign it.
        /// </summary>
        protected string BaseUrl { get; set; } = "https://sapi.training.example/TrainingCourses";
	}
}
