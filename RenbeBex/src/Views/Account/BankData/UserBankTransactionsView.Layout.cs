/*
 * Builds the bank transactions page in code, showing either the transaction list or a no-data
 * notice.
 */
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.BankData
{
    public partial class UserBankTransactionsView : ContentPage
    {
        /// <summary>
        /// The notice binds IsDataExist through NegateBooleanConverter, while the list binds it
        /// directly.
        /// </summary>
        private void InitializeComponent()
        {
            Style = (Style)Application.Current.Resources["PageStyle"];
            FlowDirection = AppSettings.FlowDirection;
            BindingContext = new UserBankTransactionsVm();

            var titleBar = new TitleBar
            {
                Margin = (Thickness)new ThicknessExtension { Value = "0,0,0,10" }.ProvideValue(null),
                Title = new TranslateExtension { Value = "Bank transactions" }.ProvideValue(null)
            };

            var noDataLabel = new Label
            {
                Margin = (Thickness)new ThicknessExtension { Value = "10" }.ProvideValue(null),
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = Color.OrangeRed,
                HorizontalOptions = LayoutOptions.Center,
                Text = new TranslateExtension { Value = "There are no banking transactions" }.ProvideValue(null)
            };
            noDataLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDataExist",
                converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));

            var transactionsLayout = new StackLayout();
            transactionsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDataExist"));
            transactionsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Transactions"));
            BindableLayout.SetItemTemplate(transactionsLayout, new DataTemplate(LoadTransactionTemplate));

            var contentLayout = new StackLayout();
            contentLayout.Children.Add(noDataLabel);
            contentLayout.Children.Add(transactionsLayout);

            var scrollView = new ScrollView { Content = contentLayout };

            var rootLayout = new StackLayout { Spacing = 0 };
            rootLayout.Children.Add(titleBar);
            rootLayout.Children.Add(scrollView);

            Content = rootLayout;
        }
    }
}
