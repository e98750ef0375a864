/*
 * Backs a transportation request popup: the view model picks a hint text from whether transport is
 * needed and the app's text direction, then loads the course's transportation details through a
 * student-courses client. Callers set NeedTransportation and CourseId before awaiting
 * InitializeAsync, because both are read there. Closing pops the popup through the shared
 * navigation service.
 */
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Training;
using RenbeBex.Services.TrainingService;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Helpers;
using RenbeBex.Common;

namespace RenbeBex.Views.Training.Transportation
{
    public partial class TransportationRequestPopup : PopupPage
    {
    }

    public class TransportationRequestViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as a new instance rather than null, so bindings have an object before loading
        /// finishes or if no data comes back.
        /// </summary>
        TransportationModel _transModel = new TransportationModel();
        TransportationApplyModel _applyModel = new TransportationApplyModel();
        bool _needTransportation;
        public bool NeedTransportation
        {
            get => _needTransportation;
            set => SetProperty(ref _needTransportation, value);
        }
        /// <summary>
        /// Each hint pair holds the left-to-right text in Item1 and the right-to-left text in
        /// Item2.
        /// </summary>
        readonly (string,string) YesHint = ("Dear Student, We are pleased that you have joined the Evvalix enrichment programs, and based on your choice, I would like transportation for the trip to come to the program. We hope to take into account the following in the reservation process and provide us with the information required to be coordinated.", "عزيزي الطالب / عزيزتي الطالبة، يسعدنا إنضمامك لبرامج موهبة الإثرائية، وبناء على اختيارك أرغب بمواصلات لرحلة القدوم إلى البرنامج، نآمل مراعاة التالي في عملية الحجز وتزويدنا بالمعلومات المطلوبة ليتم التنسيق.");
        readonly (string, string) NoHint = ("Dear student, dear student, we are pleased that you have joined the Evvalix enrichment programs. Based on your choice, I do not wish to transfer Evvalix. I will come to the program myself. We hope to follow the following instructions:", "عزيزي الطالب / عزيزتي الطالبة،يسعدنا إنضمامك لبرامج موهبة الإثرائية ، وبناء على اختيارك لا أرغب بمواصلات موهبة سآتي بنفسي الى البرنامج، نآمل إتباع التعليمات التالية:");
        public TransportationModel TransModel
        {
            get => _transModel;
            set => SetProperty(ref _transModel, value);
        }
        public TransportationApplyModel ApplyModel
        {
            get => _applyModel;
            set => SetProperty(ref _applyModel, value);
        }
        string _hint;
        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value);
        }
        /// <summary>
        /// Must be set before InitializeAsync; it is the key for the transportation lookup.
        /// </summary>
        public int CourseId { get; set; }
        StudentsCoursesClient StudentsCoursesService { get; set; } = new StudentsCoursesClient();
        public IAsyncCommand ClosePopupCommand => new AsyncCommand(ClosePopupAsync);
        async Task ClosePopupAsync() => await SharedStatuses.NavigationService.PopPopupAsync();
        public async Task InitializeAsync()
        {
            // Hint is fixed when this runs, so a later change to NeedTransportation does not
            // update it. For example, NeedTransportation false with right-to-left on gives
            // NoHint.Item2, and false with it off falls through to NoHint.Item1.
            Hint = NeedTransportation && AppSettings.IsRightToLeft ? YesHint.Item2 : NeedTransportation && !AppSettings.IsRightToLeft ? YesHint.Item1 : !NeedTransportation && AppSettings.IsRightToLeft ? NoHint.Item2 : NoHint.Item1;

            await ServiceCaller.CallWithLoading(async () =>
            {
                var resultTransportation = await StudentsCoursesService.GetTransportationByCourseIdAsync(CourseId);

                // A null result keeps the current TransModel, which is the initial empty instance
                // unless a value was assigned earlier.
                if (resultTransportation.ResultObject != null)
                {
                    TransModel = resultTransportation.ResultObject;
                }
                
                // The lambda returns 0 as its result, and InitializeAsync does not read it.
                return 0;
            });
        }
    }
}
