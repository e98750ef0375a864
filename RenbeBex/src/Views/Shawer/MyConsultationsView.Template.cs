using Xamarin.Forms;

namespace RenbeBex.Views.Shawer
{
    public partial class MyConsultationsView
    {
        /// <summary>The rows of ConsultationsList (the card template of MyConsultationsView.ConsultationCell.cs, its buttons bound to this view); the empty label hides the list.</summary>
        private void AttachRowTemplate()
        {
            ConsultationsList.ItemTemplate = new DataTemplate(new ConsultationCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            EmptyListLabel.ViewToHide = ConsultationsList;
        }

        private sealed partial class ConsultationCellTemplate
        {
            /// <summary>The elements whose name scopes hold "ThisView".</summary>
            internal object[] parentValues;
        }
    }
}
