/*
 * Loads the current user's exams from the API, converts each one to an AddExamVm and opens an
 * AddExamView on the exam whose Id matches the given one. Only the Id of the input is used, so the
 * view is built from the freshly fetched data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.CompleteProfile;
using PubSub;
using Xamanimation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Exams
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Exams : StackLayout
    {
        public _Exams()
        {
            InitializeComponent();
        }
        async Task<int> NavigateToAddExam(AddExamVm input)
        {
            UserExamsClient Api = new UserExamsClient();
            ApiResultG<UserExams[]> response = await Api.GetAllUserExamsExtraAsync(Services.SharedStatuses.Taarrof.TaarrofUser.ID, null);
            // The view is opened only when CheckApiResponse accepts the response for the codes
            // "RES00|RES-1"; otherwise nothing is pushed.
            bool responseIsOk = await SharedCommands.CheckApiResponse(response, "RES00|RES-1", null, null, true, true, null, null);
            if (responseIsOk)
            {
                var list = response.ResultObject;
                bool isPage = false;
                // If no fetched exam has input.Id, FirstOrDefault hands null to the view.
                AddExamView page = new AddExamView(isPage, list.ToList().Select(c =>
                {
                    AddExamVm exam = new AddExamVm()
                    {
                        Id = c.ID,
                        Details = c.Details,
                        CertificateUrl = c.CertificateURL,
                        Title = c.Title,
                        Degree = c.Degree,
                        CreatedBy = c.CreatedBy,
                        ReferenceLink = c.ReferenceLink,
                    };
                    // An empty or unparsable PassDate leaves the default value instead of
                    // throwing.
                    if (DateTime.TryParse(c.PassDate, out DateTime date))
                    {
                        exam.PassDate = date;
                    }
                    return exam;
                }).FirstOrDefault(c => c.Id == input.Id));
                // The Disappearing handler is attached before the push, so it is in place when the
                // view closes.
                page.Disappearing += Page_Disappearing;
                await NavigationService.PushAsync(page);
            }
            // The result is 0 whether or not the view was opened.
            return 0;
        }

    }

}
