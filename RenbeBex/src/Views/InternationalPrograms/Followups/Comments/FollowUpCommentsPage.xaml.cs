/*
 * Shows the current user's follow-up comments as a threaded chat with a reply box. OnAppearing
 * calls LoadThread, which fetches the comments and passes them to LoadChatThread; LoadChatThread
 * groups replies under their top-level comments, rebuilds ChatPanel and scrolls to the end.
 * SendMessageCommand inserts a comment and renders the list returned by that insert in the same
 * way. Reply mode is held in ParentMessage and IsSubReply: SetMessageCommand sets them and
 * CancelSubReplyCommand clears them after each send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FollowUpCommentsPage : ContentPage
    {
	    private const string GeneralComment = "General Comment";

        private readonly FollowUpCommentsClient _chatClient = new FollowUpCommentsClient();
        private readonly User _currentUser = SharedStatuses.Ibda.IbdaUser;
        private readonly List<LookupValue> _commentTypes;
        private string _commentType = GeneralComment;
        private bool _isSubReply;
        private string _messageToSent;
        private FollowUpComments _parentMessage;
        
        public FollowUpCommentsPage(List<LookupValue> items)
        {
            if (items == null)
                items = new List<LookupValue>();
            // The default type is inserted into the caller's own list, so the list passed in is
            // changed and passing it to a second page adds a second entry.
            items.Insert(0, new LookupValue{Name = GeneralComment});
            _commentTypes = items;
            InitializeComponent();
        }
        
        public string MessageToSent
        {
	        get => _messageToSent;
	        set
	        {
		        if (value == _messageToSent) 
			        return;
		        _messageToSent = value;
		        OnPropertyChanged();
	        }
        }

        public string CommentType
        {
	        get => _commentType;
	        set
	        {
		        if (value == _commentType) 
			        return;
		        _commentType = value;
		        OnPropertyChanged();
	        }
        }

		/// <summary>
		/// A new command object is built each time the property is read.
		/// </summary>
		public AsyncCommand SelectCommentTypeCommand => new AsyncCommand(async () =>
		{
			var commentType = await SharedCommands.ShowSelectItemPopup("Comment Type",
				cancelButtonText: "Cancel", itemTemplateNameProperty: nameof(LookupValue.Name), items: _commentTypes);
			// A cancelled or empty selection gives null, which falls back to the general type.
			CommentType = commentType?.Name ?? GeneralComment;
		});

		public IAsyncCommand<FollowUpComments> SetMessageCommand => new AsyncCommand<FollowUpComments>(async message =>
		{
			ParentMessage = message;
			IsSubReply = true;
			// Moves focus to the reply box so typing continues straight into the reply.
			AddReplyBox.MessageBox.Focus();
		});

		public IAsyncCommand SendMessageCommand => new AsyncCommand(async () =>
		{
			// Blank or whitespace-only text is ignored without calling the service.
			if (string.IsNullOrWhiteSpace(MessageToSent))
				return;
			await ServiceCaller.CallServiceFunction(async () =>
			{
				var registerationClient = new RegisterationClient();		
				var currentPeriod = await registerationClient.GetCurrentSystemPeriodAsync();
				
				// The selected type is appended in brackets, so "Hello" with the default type
				// becomes "Hello[General Comment]". ParentID is set only in reply mode.
				var result = await _chatClient.InsertFollowUpCommentsAsync(new FollowUpComments()
				{
                        ApiComment = MessageToSent + "[" + CommentType + "]",
						UserID = _currentUser.ID,
						SystemPeriodID = currentPeriod.ResultObject?.Id,
						CommentedBy = _currentUser.ID,
						CommentedByName = _currentUser.FullName,
						ParentID = IsSubReply ? ParentMessage.ID : default(int?)
				});
		
				// The insert response is treated as the full comment list and redraws the whole
				// thread.
				await LoadChatThread(result);
		
				MessageToSent = string.Empty;
				// Reply mode is cleared only after a successful send, so a failed send keeps the
				// selected parent.
				CancelSubReplyCommand.Execute(null);
						
				return 0;	
			});	
		});

		public FollowUpComments ParentMessage
		{
			get => _parentMessage;
			set
			{
				if (ReferenceEquals(value, _parentMessage)) 
					return;
				_parentMessage = value;
				OnPropertyChanged();
			}
		}

		public ICommand CancelSubReplyCommand => new Command(() =>
		{
			ParentMessage = null;
			IsSubReply = false;
		});
		
		public bool IsSubReply
		{
			get => _isSubReply;
			set
			{
				if (value == _isSubReply) 
					return;
				_isSubReply = value;
				OnPropertyChanged();
			}
		}
		
        protected override async void OnAppearing()
        {
	        await LoadThread();
        }

        private async Task LoadThread()
		{
			await ServiceCaller.CallServiceFunction(async () =>
			{			
				var result = await _chatClient.GetFollowUpCommentsAsync(_currentUser.ID);			
				await LoadChatThread(result);			
				return 0;
			});
		}

		private async Task LoadChatThread(ApiResultG<List<FollowUpComments>> oldChatResponse)
		{
			// Nothing is redrawn unless the response passes the check against the listed result
			// codes.
			if ((await SharedCommands.CheckApiResponse(oldChatResponse, "OPP00|RES00|RES-1|RES02")))
			{
				oldChatResponse.ResultObject = Reorder(oldChatResponse.ResultObject);

				ChatPanel.Children.Clear();
				// The list of top-level comments is reversed in place; replies keep the order they
				// had in the response.
				oldChatResponse.ResultObject.Reverse();

				foreach (var chatItem in oldChatResponse.ResultObject)
					AddMessageNode(chatItem);

				// An empty spacer is added as the scroll target; the 250 ms delay gives layout
				// time to assign its Y position. On iOS the offset is reduced by 70% of the screen
				// height.
				var latestChatItem = new BoxView {HeightRequest = 10};					
				ChatPanel.Children.Add(latestChatItem);
			
				await Task.Delay(250);
				var real = Device.RuntimePlatform == Device.iOS
					? latestChatItem.Y - AppSettings.ScreenHeight * 0.7
					: latestChatItem.Y;
				await ChatPanelScroll.ScrollToAsync(0, real, false);
			}
		}

		/// <summary>
		/// Replies are attached to top-level comments only. For A (ID 1), B (ID 2, parent 1) and C
		/// (ID 3, parent 9), the result is [A] with A.Childern = [B]. C is dropped, as is any reply
		/// to a reply.
		/// </summary>
		private List<FollowUpComments> Reorder(List<FollowUpComments> resultObject)
		{
			var result = resultObject.Where(x => x.ParentID == null).ToList();

			foreach (var item in resultObject)
			{
				if (item.ParentID != null)
				{
					var res = result.FirstOrDefault(x => x.ID == item.ParentID);
					if (res != null && res.Childern == null)
						res.Childern = new List<FollowUpComments>();
					
					res?.Childern.Add(item);
				}
			}

			return result;
		}

		private void AddMessageNode(FollowUpComments followUpComments)
		{
			// The current user's own comments get a different box from other people's.
			if (followUpComments.CommentedBy == _currentUser.ID)
			{
				ChatPanel.Children.Add(new _MyCommentBox(followUpComments));
			}
			else
			{
				ChatPanel.Children.Add(new _AdminCommentBox(followUpComments));
			}

			AddChildMessages(followUpComments.Childern);

		}

		/// <summary>
		/// Only one level of replies is drawn; their own Childern are not read.
		/// </summary>
		private void AddChildMessages(List<FollowUpComments> messages)
		{
			if (messages == null)
				return;
			
			foreach (var subChat in messages)
			{
				if (subChat.CommentedBy == _currentUser.ID)
				{
					ChatPanel.Children.Add(new _MySubCommentBox(subChat));
				}
				else
				{
					ChatPanel.Children.Add(new _AdminSubCommentBox(subChat));
				}
			}
		}
    }
}
