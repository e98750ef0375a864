/*
 * Shows one follow-up comment as a stack layout, copying its Commented and Comment values into the
 * DateLabel and MessageText elements.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MySubCommentBox : StackLayout
    {
        public _MySubCommentBox(FollowUpComments message)
        {
            // Must run before the assignments below, because it creates DateLabel and MessageText
            // from the XAML.
            InitializeComponent();
            DateLabel.Text = message.Commented;
            MessageText.Text = message.Comment;
        }
    }
}
