/*
 * Builds a read-only details view for a payment request from the PaymentsRequestDetails object set
 * as its binding context. When the binding context changes to that type, the title shows the
 * request number and InvoicePanel is filled with a heading for each section (invoice, refund,
 * exemption, re-issuance) followed by its label/value rows. Each row is a caption and a value
 * label, both styled from application resources. Captions and headings go through
 * TranslateExtension.Translate before they are shown.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class _PaymentRequestView : StackLayout
    {
        public _PaymentRequestView()
        {
            InitializeComponent();
            // Subscribing here means rows are built only when a binding context arrives. By that
            // point InitializeComponent has already created InvoicePanel and TitleLabel.
            BindingContextChanged += _PaymentRequestView_BindingContextChanged;
        }

        private void _PaymentRequestView_BindingContextChanged(object sender, EventArgs e)
        {
            // The as cast yields null for a cleared context or any other type, and in that case
            // nothing is rendered.
            var vm = BindingContext as PaymentsRequestDetails;
            if (vm != null)
            {
                SetTitle(vm);
                SetContent(vm);
            }
        }

        /// <summary>
        /// Rows are appended in a fixed order, and every row is added even when its value is null,
        /// so a missing value gives a caption with an empty value label.
        /// </summary>
        void SetContent(PaymentsRequestDetails vm)
        {
            //Invoice details
            AddSectionLabel(TranslateExtension.Translate("Payment Request Details"));
            AddLabelValueRow(TranslateExtension.Translate("Name"), vm.UserArabicFullName);
            AddLabelValueRow(TranslateExtension.Translate("ID Number"), vm.NationalId);
            AddLabelValueRow(TranslateExtension.Translate("Invoice No."), vm.BillingAccount);
            // The format uses a 12-hour clock with the current culture's AM/PM designator. The
            // null-conditional operator leaves the value null when there is no bill date.
            AddLabelValueRow(TranslateExtension.Translate("Invoice Date"), vm.BillDate?.ToString("dd/MM/yyyy hh:mm tt"));
            AddLabelValueRow(TranslateExtension.Translate("Invoice Amount"), vm.BillAmount.ToString());
            AddLabelValueRow(TranslateExtension.Translate("Payment Status"), vm.PayStatusName);
            AddLabelValueRow(TranslateExtension.Translate("Payment Date"), vm.PayDate?.ToString("dd/MM/yyyy hh:mm tt"));

            //Refund details
            AddSectionLabel(TranslateExtension.Translate("Refund Request Details"));
            // The same BillAmount shown as the invoice amount is repeated here as the paid fees.
            AddLabelValueRow(TranslateExtension.Translate("Paid Fees Amount"), vm.BillAmount.ToString());
            AddLabelValueRow(TranslateExtension.Translate("Refunded Amount"), vm.RefundAmount?.ToString());
            AddLabelValueRow(TranslateExtension.Translate("Reason for Refund Request"), vm.RefundReason);
            AddLabelValueRow(TranslateExtension.Translate("Refund Request Status"), vm.RefundStatus);
            AddLabelValueRow(TranslateExtension.Translate("Refund Request Notes"), vm.RefundRejectReason);

            //Exemption details
            AddSectionLabel(TranslateExtension.Translate("Exemption Request Details"));
            AddLabelValueRow(TranslateExtension.Translate("Exemption Request Status"), vm.ExemptionStatus);
            AddLabelValueRow(TranslateExtension.Translate("Exemption Request Notes"), vm.ExceeptRequestNotes);

            //ReIssuance details
            AddSectionLabel(TranslateExtension.Translate(" Re-issuance Request Details"));
            AddLabelValueRow(TranslateExtension.Translate("Re-issuance Request Status"), vm.ReissueRequestStatus);
            AddLabelValueRow(TranslateExtension.Translate("Re-issuance Request Notes"), vm.ReissueRequestNotes);
        }

        /// <summary>
        /// Section headings are bold and dim gray, with the font size passed through
        /// SizeExtension.GetValue.
        /// </summary>
        void AddSectionLabel(string sectionLabel)
        {
            InvoicePanel.Children.Add(new Label
            {
                FontSize = SizeExtension.GetValue(14d),
                TextColor = Color.DimGray,
                Text = sectionLabel,
                FontAttributes=FontAttributes.Bold

            });

        }

        /// <summary>
        /// Adds status, reason and supervisor-notes rows for an exemption under generic captions
        /// such as "Request Status".
        /// </summary>
        void AddExemptionLabels(PaymentsRequestDetails vm)
        {
            AddLabelValueRow(TranslateExtension.Translate("Request Status"), vm.ExemptionStatus);
            AddLabelValueRow(TranslateExtension.Translate("Exemption Reason"), vm.ExceptionReason);
            AddLabelValueRow(TranslateExtension.Translate("Supervisor Notes"), vm.ExceeptRequestNotes);
        }

        void AddReissueLabels(PaymentsRequestDetails vm)
        {
            AddLabelValueRow(TranslateExtension.Translate("Request Status"), vm.ReissueRequestStatus);
            AddLabelValueRow(TranslateExtension.Translate("Supervisor Notes"), vm.ReissueRequestNotes);
        }
        void AddRefundLabels(PaymentsRequestDetails vm)
        {
            AddLabelValueRow(TranslateExtension.Translate("Request Status"), vm.RefundStatus);
            AddLabelValueRow(TranslateExtension.Translate("Reason for retrieval"), vm.RefundReason);
            AddLabelValueRow(TranslateExtension.Translate("Refunded Amount"), vm.RefundAmount?.ToString());
            AddLabelValueRow(TranslateExtension.Translate("Notes"), vm.RefundRejectReason);
        }
        /// <summary>
        /// Each call adds exactly two children to InvoicePanel, caption first, so the panel
        /// alternates caption and value. The as casts leave Style null if a resource is not a
        /// Style.
        /// </summary>
        void AddLabelValueRow(string label, string value)
        {
            InvoicePanel.Children.Add(new CustomRender.TimberLabel
            {
                Text = label,
                Style = Application.Current.Resources["ReadOnlyDataLabel"] as Style,

            });
            InvoicePanel.Children.Add(new Label
            {
                Text = value,
                Style = Application.Current.Resources["ReadOnlyDataValue"] as Style,
            });
        }

        void SetTitle(PaymentsRequestDetails vm)
        {
            // The translated text is used as the format template, so each translation must keep
            // the {0} placeholder. For example, ID 42 yields "Request No. 42" with the
            // untranslated key.
            TitleLabel.Text = string.Format(TranslateExtension.Translate("Request No. {0}"), vm.ID);
        }
    }
}
