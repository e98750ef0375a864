/*
 * Loads the current project's arbitrator criteria results once the view is built, splits them into
 * summary, plan and other lists by matching each result's Type string to an
 * ArbitrationCriteriaType name, and builds a map from scores 10, 8, 5 and 0 to labels.
 * AfterAnimateAction collapses or expands the totals row with a rotating arrow, and each button
 * opens an evaluation popup for its row's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ArbitrationCriteria : ContentView
    {
        readonly IbdaaClient _ibdaaClient = new IbdaaClient();

        public _ArbitrationCriteria()
        {
            InitializeComponent();
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Needs a current project with a ProjectID, since .Value on the nullable ID throws
                // when either is missing.
                var resultList = SharedStatuses.ParseResultObject<List<ArbitratorProjectCriteriaResults>>(
                    await _ibdaaClient.GetArbitratorCriteriaResultsByProjectIDAsync(
                        (SharedStatuses.Ibda.Project?.ProjectID).Value, -1));
                // These fields stay null until the queued call returns, so code that runs earlier
                // sees no lists.
                summryCriteriaResults = resultList.Where(x => x.Type == ArbitrationCriteriaType.ProjectSummary.ToString()).ToList();
                planCriteriaResult = resultList.Where(x => x.Type == ArbitrationCriteriaType.ProjectPlan.ToString()).ToList();
                otherResult = resultList.Where(x => x.Type == ArbitrationCriteriaType.ProjectOther.ToString()).ToList();

                evaluationDegrees = new Dictionary<int, string>
                {
                    {10,"ممتاز" },
                    {8,"جيد" },
                    {5,"مقبول" },
                    {0,"ضعيف" },
                };
            });
        }

        public Action AfterAnimateAction
        {
            get
            {
                // A new delegate is built on every get, and it reads the arrow's rotation only
                // when it runs.
                return new Action(() =>
                {
                    // Only the exact angles 0 and -90 toggle, so a call made while the arrow is
                    // still rotating does nothing.
                    if (ArrowImage.Rotation == 0)
                    {
                        TotalValue.IsVisible = false;
                        TotalLabel.IsVisible = false;
                        ArrowImage.RotateTo(-90);
                    }
                    else if (ArrowImage.Rotation == -90)
                    {

                        TotalValue.IsVisible = true;
                        TotalLabel.IsVisible = true;
                        ArrowImage.RotateTo(0);
                    }
                });
            }
        }

        List<ArbitratorProjectCriteriaResults> summryCriteriaResults;
        List<ArbitratorProjectCriteriaResults> planCriteriaResult;
        List<ArbitratorProjectCriteriaResults> otherResult;
        Dictionary<int, string> evaluationDegrees;

        void Button_OnClicked(object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // If the sender's binding context is not a criteria result, no popup is opened.
                var currentItem = (sender as Button).BindingContext as ArbitratorProjectCriteriaResults;
                if (currentItem != null)
                    await SharedStatuses.NavigationService.PushPopupAsync(
                        new CriteriaEvaluationPopup
                        {
                            BindingContext = currentItem
                        });

            });
        }
    }
}
