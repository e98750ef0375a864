/*
 * Shows the signed-in user's languages and opens pages to add or edit them. The list is loaded
 * from GetUserLanguages through ServiceCaller when the layout is built and again whenever a pushed
 * add or edit page disappears. Each load replaces Languages with a new collection. The add button
 * picks a page from the current count, and edit rebuilds its view model from a fresh server
 * lookup.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Languages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _Languages : StackLayout
	{
		private ObservableCollection<AddLanguageVm> _languages;

		public _Languages()
		{
            // Set before InitializeComponent so bindings start with a non-null, empty list while
            // the first load is pending.
            Languages = new ObservableCollection<AddLanguageVm>();
            InitializeComponent();
			// Started without awaiting, so the constructor returns before the list arrives.
			LoadLanguagesWithLoader();
		}

		public ObservableCollection<AddLanguageVm> Languages
		{
			get { return _languages; }
			set
			{
				// Reference check only; LoadLanguages always builds a new collection, so every
				// reload raises the change.
				if (value == _languages)
					return;
				_languages = value;
				OnPropertyChanged(nameof(Languages));
			}
		}

        public IAsyncCommand<AddLanguageVm> EditLanguage
		{
			get
			{
				// A new command instance is built on each get.
				return new AsyncCommand<AddLanguageVm>(
					async parameter =>
					{

						var vm = new AddLanguageVm();
						// Refetches the user's languages and matches by language ID; if none
						// matches, the page gets an empty view model with no OtherLangId.
						var otherLanguage = (await vm.GetUserLanguages(SharedStatuses.Taarrof.TaarrofUser.ID))
							.FirstOrDefault(c => c.LanguageID == parameter.Language.ID);

						if (otherLanguage != null)
						{
							vm.OtherLangId = otherLanguage.ID;
							vm.Language = new LookUp { ID = otherLanguage.LanguageID, ArabicName = otherLanguage.LanguageName };
							vm.SpokenLevel = new Services.CommonContracts.LookupValue { Id = otherLanguage.SpeakLevelID, Name = otherLanguage.SpeakLevelName };
							vm.ReadingLevel = new Services.CommonContracts.LookupValue { Id = otherLanguage.ReadAndWriteLevelID, Name = otherLanguage.ReadAndWriteLevelName };
						}
						
						var addLanguageView = new AddLanguageView(false, vm);
						// Reloads the list once the edit page leaves, so saved changes appear.
						addLanguageView.Disappearing += Page_Disappearing;
						await SharedStatuses.NavigationService.PushAsync(addLanguageView);
					});
			}
		}
       
		private async void Button_OnClicked(object sender, EventArgs e)
		{
			if (Languages == null || !Languages.Any())
			{
				var addBasicLanguageView = new BasicLanguagesView();
				await SharedStatuses.NavigationService.PushAsync(addBasicLanguageView);
				addBasicLanguageView.Disappearing += Page_Disappearing;
			}
			else if (Languages.Count == 5)
			{
				await UserDialogs.Instance.NewAlertAsync("Can't add a new language (Max 3 additional languages).".Translate(), null, "OK".Translate());

			}
			else
			{
				var addLanguageView = new AddLanguageView(true, new AddLanguageVm());
				addLanguageView.Disappearing += Page_Disappearing;
				await SharedStatuses.NavigationService.PushAsync(addLanguageView);
			}

		}

		private async void Page_Disappearing(object sender, EventArgs e)
		{
           await LoadLanguagesWithLoader();
        }

	    private async Task LoadLanguagesWithLoader()
	    {
            await ServiceCaller.CallServiceFunction(
	            async () =>
	            {
	                await LoadLanguages();
	                // The 0 only gives the lambda a result for CallServiceFunction; it is not
	                // used.
	                return 0;
	            });
        }

	    private async Task LoadLanguages()
		{
			var result = await new AddLanguageVm().GetUserLanguages(SharedStatuses.Taarrof.TaarrofUser.ID);

			// Each server record becomes a view model whose OtherLangId is the record ID, the same
			// shape EditLanguage builds.
			Languages = new ObservableCollection<AddLanguageVm>(result.Select(c =>
				new AddLanguageVm
				{
					OtherLangId = c.ID,
					Language = new LookUp { ID = c.LanguageID, ArabicName = c.LanguageName },
					SpokenLevel = new Services.CommonContracts.LookupValue { Id = c.SpeakLevelID, Name = c.SpeakLevelName },
					ReadingLevel = new Services.CommonContracts.LookupValue { Id = c.ReadAndWriteLevelID, Name = c.ReadAndWriteLevelName },
				}));
		}

    }
}
