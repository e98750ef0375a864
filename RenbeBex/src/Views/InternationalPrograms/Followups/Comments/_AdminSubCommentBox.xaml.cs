/*
 * Shows one follow-up comment in a XAML stack layout, putting its date, text and author name into
 * named labels.
 */
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AdminSubCommentBox : StackLayout
    {

        public _AdminSubCommentBox(FollowUpComments message)
        {
            // Must run first, because it builds the named labels assigned below.
            InitializeComponent();
            DateLabel.Text = message.Commented;
            MessageText.Text = message.Comment;
            UserNameLabel.Text = message.CommentedByName;
        }
    }
}
