namespace RenbeBex.Views.CompleteProfile.Exams {
    using Xamarin.Forms;
    using Acr.UserDialogs;
    using RenbeBex.Helpers;
    using RenbeBex.MarkupExtension;
    using RenbeBex.Services;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AddExamView : global::Xamarin.Forms.ContentPage {
        
        public bool IsAddView { get; set; } = true;
        
        public AddExamView(bool isAdd, RenbeBex.ViewModels.CompleteProfile.AddExamVm Vm)
        {
            this.AddExamVm = Vm;
            this.IsAddView = isAdd;
            InitializeComponent();
        }
        
        public string SuccessMessage { get; set; }
        
        public RenbeBex.ViewModels.CompleteProfile.AddExamVm AddExamVm { get; set; }
        
        private async void SaveExam_OnClicked(object sender, System.EventArgs e)
        {
            var validateExamData = await AddExamVm.ValidateExamData(AddExamVm);
            if (!validateExamData)
            {
                return;
            }
            
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var UserExamRequest = new RenbeBex.Services.CompleteProfileService.UserExams
                {
                    ID = IsAddView ? 0 : AddExamVm.Id,
                    UserID = RenbeBex.Services.SharedStatuses.Taarrof.TaarrofUser.ID,
                    PassDate = AddExamVm.PassDate.ToShortDateString(),
                    CertificateURL = AddExamVm.CertificateUrl,
                    Title = AddExamVm.Title,
                    Degree = AddExamVm.Degree,
                    Details = AddExamVm.Details,
                    ReferenceLink = AddExamVm.ReferenceLink,
                    CreatedBy = IsAddView ? RenbeBex.Services.SharedStatuses.Taarrof.TaarrofUser.ID : AddExamVm.CreatedBy,
                    UpdatedBy = IsAddView ? null as long? : RenbeBex.Services.SharedStatuses.Taarrof.TaarrofUser.ID
                };


                var service = new RenbeBex.Services.CompleteProfileService.UserExamsClient();
                var response =
                    IsAddView ? await service.InsertUserExamsAsync(UserExamRequest)
                        : await service.UpdateUserExamsAsync(UserExamRequest);

                if
                    (
                        await SharedCommands.CheckApiResponse(response,
                            "OPP00|RES00|RES-1|RES02",
                            null, null, true, true, null, null)
                    )
                {
                    SuccessMessage = !IsAddView ? TranslateExtension.Translate("The test has been modified.") : TranslateExtension.Translate("Test added successfully.");
                    await UserDialogs.Instance.NewAlertAsync(SuccessMessage, null, TranslateExtension.Translate("Done"));
                    await SharedStatuses.NavigationService.PopAsync();
                    await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(2));
                }

                return 0;
            }, true, null, null, true);
        }
    }
}
