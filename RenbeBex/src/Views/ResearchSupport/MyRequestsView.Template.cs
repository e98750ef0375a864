using Xamarin.Forms;

namespace RenbeBex.Views.ResearchSupport
{
    public partial class MyRequestsView
    {
        /// <summary>The list that InitializeView builds.</summary>
        private ListView MyRequests;

        private sealed partial class RequestTemplateLoader
        {
            /// <summary>One request card, from the page's "LoadDataTemplate" resource.</summary>
            internal object LoadDataTemplate() => ((DataTemplate)root.Resources["LoadDataTemplate"]).CreateContent();
        }
    }
}
