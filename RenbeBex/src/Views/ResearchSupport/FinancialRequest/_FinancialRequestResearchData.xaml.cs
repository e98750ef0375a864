/*
 * Keeps the request's step labels and the next button's text in line with whether the view model
 * says the request has multiple owners. When the binding context changes or the segmented switch
 * picks a value, it builds the translated step names and hands them to the view model's
 * ChangeSteps delegate.
 */
using RenbeBex.Services.CommonContracts;
using ResourceManager = RenbeBex.MarkupExtension.TranslateExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.FinancialRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FinancialRequestResearchData : StackLayout
    {
        public _FinancialRequestResearchData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads IsMultiOwner after selection: "Next" when a researchers' data step follows, "Send
        /// Request" when this step is the last.
        /// </summary>
        void SegmentedSwitch_OnItemSelected(LookupValue obj)
        {
            ChangeSteps();
            PreviousNextButtons.NextButtonText =
                ((ResearchSupportFinancialRequestVm)BindingContext).FinancialSupportRequestVm.IsMultiOwner
                    ? ResourceManager.Translate("Next")
                    : ResourceManager.Translate("Send Request");
        }

        void BindableObject_OnBindingContextChanged(object sender, System.EventArgs e)
        {
            // Runs on every context assignment, so the step list matches the new view model at
            // once.
            ChangeSteps();
        }

        void ChangeSteps()
        {
            // Without a context there is no view model to notify, so nothing is sent.
            if (BindingContext != null)
            {
                // Multiple owners give three labels, ending in researchers' data; a single owner
                // gives two.
                var steps = ((ResearchSupportFinancialRequestVm)BindingContext).FinancialSupportRequestVm.IsMultiOwner
                    ? new[]
                    {
                        ResourceManager.Translate("User Information"),
                        ResourceManager.Translate("Search data"),
                        ResourceManager.Translate("Researchers' data")
                    }
                    : new[]
                    {
                        ResourceManager.Translate("User Information"),
                        ResourceManager.Translate("Search data")
                    };

                ((ResearchSupportFinancialRequestVm)BindingContext).ChangeSteps.Invoke(steps);
            }
        }
    }
}
