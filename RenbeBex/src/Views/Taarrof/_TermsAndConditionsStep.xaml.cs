/*
 * Builds the HTML for the terms-and-conditions step by fetching mobile content from the contents
 * service and styling it with embedded CSS. LoadConsultationsWithLoader runs the fetch through
 * ServiceCaller, and the private loader builds TermsAndConditionsHtml piece by piece, so listeners
 * see each intermediate value. If the response check fails or the result list is empty, the
 * property keeps its previous value.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Taarrof;
using Rg.Plugins.Popup.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TermsAndConditionsStep : StackLayout
    {
        string termsAndConditionsHtml;

        public _TermsAndConditionsStep()
        {
            InitializeComponent();
        }

        public string TermsAndConditionsHtml
        {
            get => termsAndConditionsHtml;
            set
            {
                // Equal values return early, so setting the same HTML again raises no
                // PropertyChanged.
                if (value == termsAndConditionsHtml)
                    return;

                termsAndConditionsHtml = value;
                OnPropertyChanged();
            }
        }

        public async Task LoadConsultationsWithLoader()
        {
            // The lambda returns 0 only because CallServiceFunction takes a function with a
            // result, which is unused here.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadDynamicContentForTermsAndConditions();

                return 0;
            });
        }

        async Task LoadDynamicContentForTermsAndConditions()
        {
            var servicesClient = new ServicesClient();
            var response = await servicesClient.GetServiceContentsByContentTypeAsync(1, (int)ServiceContentTypeEnum.MobileContent);

            // Short-circuiting means ResultObject is only inspected after CheckApiResponse passes.
            if (await SharedCommands.CheckApiResponse(response) && response.ResultObject != null &&
                response.ResultObject.Count > 0)
            {
                var assembly = typeof(_TermsAndConditionsStep).GetTypeInfo().Assembly;
                Stream stream = assembly.GetManifestResourceStream("RenbeBex.WebviewCss.css");
                string text = "";

                using (var reader = new System.IO.StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }

                var holder = @"
                                <head>
                                    <style>
                                   " + text + @"
                                    </style></head>
                                ";

                // Assigning the head replaces any earlier HTML before the body is appended, and
                // each later += fires another change notification.
                TermsAndConditionsHtml = holder;

                TermsAndConditionsHtml += @"<div class='mobile-content'>";
                string content = response.ResultObject.FirstOrDefault().Contents;

                // The extra sections come from the first result's sibling contents, matched by
                // content type; a missing type yields null, which C# concatenation treats as
                // empty.
                string appDescription = response.ResultObject.FirstOrDefault().Services.ServicesContents
                    .FirstOrDefault(c => c.ContentTypeId == (int)ServiceContentTypeEnum.AppDescription)?.Contents;

                string termsPrivacyConditions = response.ResultObject.FirstOrDefault().Services.ServicesContents
                    .FirstOrDefault(c => c.ContentTypeId == (int)ServiceContentTypeEnum.TermsPrivacyConditions)?.Contents;

                string contactUs = response.ResultObject.FirstOrDefault().Services.ServicesContents
                    .FirstOrDefault(c => c.ContentTypeId == (int)ServiceContentTypeEnum.ContactUs)?.Contents;

                // The sections always appear in this order: main content, app description, terms
                // and privacy, contact us.
                TermsAndConditionsHtml += content + appDescription + termsPrivacyConditions + contactUs;
                TermsAndConditionsHtml += @"</div>";
            }
        }
    }
}
