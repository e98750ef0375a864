/*
 * Builds a grid that shows one comment's date and text, and passes that comment object to the send
 * button as its command parameter.
 */
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MyCommentBox : Grid
    {
        public _MyCommentBox(FollowUpComments message)
        {
			// Must run first, since it creates the named elements assigned below.
			InitializeComponent();

            SendButton.CommandParameter = message;

            DateLabel.Text = message.Commented;
            MessageText.Text = message.Comment;
        }
    }
}
