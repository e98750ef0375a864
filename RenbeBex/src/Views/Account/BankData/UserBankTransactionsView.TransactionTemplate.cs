/*
 * Builds, in code rather than XAML, the card that shows one bank transaction: a white card with a
 * bold header bound to TreatmentIdMsg, and under it a panel of caption and value label pairs. The
 * header carries an ExpanderPanelBehavior that is pointed at that panel. Markup extensions are
 * evaluated directly through ProvideValue. Fonts and styles are looked up in the page's resources
 * first, then the application's. The bindings have no explicit source, so they resolve against
 * whatever BindingContext the card inherits.
 */
namespace RenbeBex.Views.Account.BankData
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using RenbeBex.CustomRender;
    using RenbeBex.Localization;
    using RenbeBex.MarkupExtension;
    using System.Xml; using Xamarin.Forms.Internals; using RenbeBex.Behaviors; using RenbeBex.ViewModels.Account; using System.Windows.Input; using RenbeBex.Views; using RenbeBex.Common; using Rg.Plugins.Popup.Services; using System.Diagnostics;

    public partial class UserBankTransactionsView : ContentPage
    {
        private object LoadTransactionTemplate()
        {
            var card = new MaterialCard();
            var content = new StackLayout();
            var header = new TimberLabel();
            var detailsPanel = new StackLayout();

            header.StyleId = "Hedaer";
            detailsPanel.StyleId = "TransactionDetailsPanel";

            card.Padding = (Thickness)ProvideValue(new ThicknessExtension { Value = "10,5" });
            card.Margin = (Thickness)ProvideValue(new ThicknessExtension { Value = "10,5" });
            card.SetValue(MaterialCard.ElevationProperty, 10);
            card.CornerRadius = (float)ProvideValue(new SizeFloatExtension { Value = 5f });
            card.BackgroundColor = Color.White;

            content.Spacing = 0d;

            header.Margin = (Thickness)ProvideValue(new ThicknessExtension { Value = "0,5" });
            header.FontFamily = (string)FindResource("BoldFont");
            header.HeightRequest = (double)ProvideValue(new SizeExtension { Value = 30d });
            header.FontSize = (double)ProvideValue(new SizeExtension { Value = 14d });
            header.HorizontalTextAlignment = TextAlignment.Start;
            header.VerticalTextAlignment = TextAlignment.Center;
            header.TextColor = Color.Black;
            header.HorizontalOptions = LayoutOptions.FillAndExpand;
            header.SetBinding(Label.TextProperty, "TreatmentIdMsg");
            // detailsPanel is created earlier so the behavior can be given a reference to it here;
            // AddToHeight is set to 200.
            header.Behaviors.Add(new ExpanderPanelBehavior
            {
                AddToHeight = 200d,
                PanelToAnimate = detailsPanel
            });
            content.Children.Add(header);

            detailsPanel.Spacing = 0d;
            // The order of these calls sets the top-to-bottom order of the rows. Each first
            // argument is a translation key and each second is a binding path on the item.
            AddDetailRow(detailsPanel, "Transaction No.", "TreatmentID");
            AddDetailRow(detailsPanel, "Transfer Date", "TransferDate");
            AddDetailRow(detailsPanel, "Bonus Amount", "Rewards");
            AddDetailRow(detailsPanel, "Living and Living", "HousingLiving");
            AddDetailRow(detailsPanel, "Tickets tickets", "Tickets");
            AddDetailRow(detailsPanel, "Accompanying utilities compensation", "CompensateFollowers");
            AddDetailRow(detailsPanel, "Total Total Amount", "TotalMoney");
            AddDetailRow(detailsPanel, "Department or Activity", "TreatmentDepartmentName");
            AddDetailRow(detailsPanel, "Exchange Status", "StatusName");
            AddDetailRow(detailsPanel, "Bank Name", "UserBankAccountBankName");
            AddDetailRow(detailsPanel, "Account Number", "UserBankAccountIBAN");
            // Added after the header, so the panel appears below it inside the card.
            content.Children.Add(detailsPanel);

            card.Content = content;
            return card;
        }

        private void AddDetailRow(StackLayout panel, string captionKey, string valuePath)
        {
            var caption = new TimberLabel();
            // The caption is translated once, when the row is built, and assigned as a plain
            // string, not a binding.
            caption.Text = (string)ProvideValue(new TranslateExtension { Value = captionKey });
            caption.Style = (Style)FindResource("ReadOnlyDataLabel");
            panel.Children.Add(caption);

            var value = new TimberLabel();
            value.SetBinding(Label.TextProperty, valuePath);
            value.Style = (Style)FindResource("ReadOnlyDataValue");
            panel.Children.Add(value);
        }

        private static object ProvideValue(IMarkupExtension extension)
        {
            // Passes null as the service provider, so the extension gets no XAML context such as a
            // target object or property.
            return extension.ProvideValue(null);
        }

        private object FindResource(string key)
        {
            // Page resources are checked first, so a page-level entry with the same key wins;
            // Resources may be null here.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Falls back to application-wide resources. A key missing from both is not handled in
            // this method.
            return Application.Current.Resources[key];
        }
    }
}
