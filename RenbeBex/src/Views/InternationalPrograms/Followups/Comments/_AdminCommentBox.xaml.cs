/*
 * Grid that shows one follow-up comment's author, date and text, and hands that comment to its
 * send button's command.
 */
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AdminCommentBox : Grid
    {
        public _AdminCommentBox(FollowUpComments message)
        {
            // Must run first, because it creates the named XAML elements that are set below.
            InitializeComponent();

            SendButton.CommandParameter = message;
            DateLabel.Text = message.Commented;
            MessageText.Text = message.Comment;
            UserNameLabel.Text = message.CommentedByName;
        }
    }
}
