using RenbeBex.Views.Qiyas;
using Xamarin.Forms.Xaml;

// QiyasRequstPage.xaml has no x:Class (its fields are in QiyasRequstPage.cs), so its resource is tied to the page here.
[assembly: XamlResourceId("RenbeBex.src.Views.Qiyas.QiyasRequstPage.xaml", "src/Views/Qiyas/QiyasRequstPage.xaml", typeof(QiyasRequstPage))]

namespace RenbeBex.Views.Qiyas
{
    public partial class QiyasRequstPage
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
