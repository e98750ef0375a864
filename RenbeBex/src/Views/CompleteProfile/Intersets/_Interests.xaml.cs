/*
 * A StackLayout that shows the user's interests through an InterestsVm. Tapping a card or the add
 * button pushes an AddIntersets page bound to that same view model. When that page disappears, the
 * user's interests are fetched again from the server and a rebuilt view model replaces the old
 * one. The property setter then notifies the bindings so the list refreshes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Intersets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Interests : StackLayout
    {
        private InterestsVm _interestsVm;

        public _Interests(InterestsVm vm)
        {
            // The view model is assigned before InitializeComponent so it is already set when the
            // XAML is loaded.
            InterestsVm = vm;
            InitializeComponent();
        }



        /// <summary>
        /// Starts empty; in this class it is only ever changed by DeleteItemCommand.
        /// </summary>
        public ObservableCollection<string> SelectedInterests { get; set; } = new ObservableCollection<string>();
        public InterestsVm InterestsVm
        {
            get => _interestsVm;
            set
            {
                // A reference-equal assignment returns early, so bindings are not refreshed for no
                // change.
                if (value == _interestsVm) return;
                _interestsVm = value;
                OnPropertyChanged();
            }
        }

        #region Delete Selected Tag

        public Command DeleteItemCommand
        {
            // Each read of the property builds a new Command.
            get => new Command((parameter) =>
            {
                var interest = parameter as string;
                // The tag must be in the collection: IndexOf gives -1 otherwise, and RemoveAt then
                // throws. With duplicate tags, only the first match is removed.
                var index =  SelectedInterests.IndexOf(interest);
                SelectedInterests.RemoveAt(index);
            } );
        }

        #endregion

        #region Edit Selected Tag

        public IAsyncCommand<InterestsVm> EditInterestCommand
        {
            get => new AsyncCommand<InterestsVm>(async (interest) =>
            {
                // The tapped card's type and tags reach the edit page, through the shared view
                // model.
                InterestsVm.InterestingType = interest.InterestingType;
                // The tags are copied into a new collection, so edits on the page do not change
                // the tapped card's list.
                InterestsVm.TagsList = new ObservableCollection<UserTags>(interest.TagsList);
                var page = new AddIntersets(InterestsVm);
                // Subscribing to Disappearing is how the list gets reloaded after the user leaves
                // the edit page.
                page.Disappearing += Page_Disappearing;
                await SharedStatuses.NavigationService.PushAsync(page);
            });
        }

        #endregion


        private void AddInterset_OnClicked(object sender, EventArgs e)
        {
            var page = new AddIntersets(InterestsVm);
            page.Disappearing += Page_Disappearing;
            SharedStatuses.NavigationService.PushAsync(page);
        }

        private async void Page_Disappearing(object sender, EventArgs e)
        {
           await ServiceCaller.CallServiceFunction(async () =>
            {
                var userInterestsClient = new UserInterestsClient();
                var response = await
                    userInterestsClient.GetUserInterestsAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
                if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1"))
                {
                    // A null or empty result keeps the current view model and list unchanged.
                    if (response.ResultObject != null && response.ResultObject.Length > 0)
                    {
                        var interests = response.ResultObject;
                        // Each server record becomes one child view model. Its type id and name
                        // form a LookupValue, and its tags go into TagsList. Assigning through the
                        // property raises the change notification.
                        InterestsVm = new InterestsVm()
                        {
                            Interests = new ObservableCollection<InterestsVm>(interests.ToList().Select(
                                c => new InterestsVm()
                                {
                                    InterestingType = new Services.CommonContracts.LookupValue()
                                    {
                                        Id = c.InterestingTyepID,
                                        Name = c.InterestingTyepName
                                    },
                                    TagsList = new ObservableCollection<UserTags>(c.UserTags)
                                }).ToList())
                        };
                    }
                }
                return 0;
            });
        }
    }
}
