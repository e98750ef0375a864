/*
 * Shows the shared user's excellence entries, each with its examples, and opens a page to add or
 * edit one. The constructor starts a first load through ServiceCaller. LoadExcellences fetches the
 * entries for SharedStatuses.Taarrof.TaarrofUser.ID, maps each into an AddUserExcellenceInfoVm and
 * replaces Excellences with them sorted by Id. Editing fetches again with the selected entry's Id
 * and pushes AddExcellenceField with the matching entry; adding pushes it with a blank view model.
 * Both pushed pages hook Disappearing, so closing them reloads the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.ExcellenceFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FieldsOfExcellence : StackLayout
    {
        private ObservableCollection<AddUserExcellenceInfoVm> excellences;

        public ObservableCollection<AddUserExcellenceInfoVm> Excellences
        {
            get => excellences;
            set
            {
                // Returns early when the same instance is assigned, so no change event is raised.
                // Assigning a new collection, as LoadExcellences does, raises it so bindings
                // switch to the new list.
                if (value == excellences) return;
                excellences = value;
                OnPropertyChanged(nameof(Excellences));
            }
        }


        public _FieldsOfExcellence()
        {
            // Set before InitializeComponent so the list is not null while the XAML is set up.
            Excellences = new ObservableCollection<AddUserExcellenceInfoVm>();

            InitializeComponent();
            // The returned task is not awaited, so the constructor finishes before the data
            // arrives and Excellences is filled in later.
            LoadExcellencesWithLoader();
        }

        /// <summary>
        /// Each read of this property builds a new AsyncCommand.
        /// </summary>
        public IAsyncCommand<AddUserExcellenceInfoVm> EditExcellencesWithExamples =>
            new AsyncCommand<AddUserExcellenceInfoVm>(async parameter =>
            {
                async Task<int> Awaitable()
                {
                    var serviceClient = new UserExcellencesInfoClient();
                    // Sends the chosen entry's Id together with the shared user's ID; the results
                    // are then narrowed to that Id.
                    var response = await serviceClient.GeUserExcellencesWithExamplesAsync(parameter.Id,
                        SharedStatuses.Taarrof.TaarrofUser.ID);

                    // When the check fails, the method returns without navigating; the returned 0
                    // is not read here.
                    if (!await SharedCommands.CheckApiResponse(response))
                        return 0;


                    var excellencesWithExamples = response.ResultObject;

                    var isNew = false;


                    // The projection is lazy and runs only when FirstOrDefault enumerates it.
                    var excellences = excellencesWithExamples.ToList().Select(c =>
                        new AddUserExcellenceInfoVm
                        {
                            Id = c.ID,
                            UserFullName = c.UserFullName,
                            Excellence = new LookupValue {Id = c.ExcellenceID, Name = c.ExcellenceName},
                            Status = c.Status,
                            StatusName = c.StatusName,
                            CreatedBy = c.CreatedBy,
                            Examples = new ObservableCollection<Example>(c.ExcellencesExamples.ToList().Select(x =>
                                new Example
                                {
                                    Id = x.ID,
                                    ExampleText = x.Example,
                                    Url = x.URL
                                }).ToList())
                        });


                    // false puts the page in edit mode. If no result has parameter.Id, the page
                    // receives null.
                    var newExcellence = new AddExcellenceField(isNew,
                        excellences.FirstOrDefault(c => c.Id == parameter.Id));

                    // Closing the page reloads the list, so changes made there show up here.
                    newExcellence.Disappearing += PageOnDisappearing;

                    await SharedStatuses.NavigationService.PushAsync(newExcellence);

                    return 0;
                }

                await ServiceCaller.CallServiceFunction(Awaitable);
            });

        private async void MaterialCard_OnClicked(object sender, EventArgs e)
        {
        }

        private async void PageOnDisappearing(object sender, EventArgs e)
        {
            await LoadExcellencesWithLoader();
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // true with an empty view model opens the page for creating a new entry.
            var newExcellence = new AddExcellenceField(true, new AddUserExcellenceInfoVm());


            newExcellence.Disappearing += PageOnDisappearing;

            // Navigation is not awaited.
            SharedStatuses.NavigationService.PushAsync(newExcellence);
        }


        private async Task LoadExcellencesWithLoader()
        {
            // Wraps the load as a function returning Task<int> so it can go through
            // ServiceCaller.CallServiceFunction, like the edit command.
            async Task<int> Awaitable()
            {
                await LoadExcellences();
                return 0;
            }

            await ServiceCaller.CallServiceFunction(Awaitable);
        }


        private async Task LoadExcellences()
        {
            var client = new UserExcellencesInfoClient();
            // Requests with -1 instead of an entry id, and the whole result is shown.
            var response = await client.GeUserExcellencesWithExamplesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);
            if (await SharedCommands.CheckApiResponse(response))
            {
                // Sorted ascending by Id, so ids 7, 3, 5 show as 3, 5, 7. If the check fails,
                // Excellences keeps its previous contents.
                Excellences = new ObservableCollection<AddUserExcellenceInfoVm>(
                    response.ResultObject.Select(c =>
                        new AddUserExcellenceInfoVm
                        {
                            Id = c.ID,
                            UserFullName = c.UserFullName,
                            Excellence = new LookupValue {Id = c.ExcellenceID, Name = c.ExcellenceName},
                            Status = c.Status,
                            StatusName = c.StatusName,
                            CreatedBy = c.CreatedBy,
                            Examples = new ObservableCollection<Example>(c.ExcellencesExamples.ToList().Select(x =>
                                new Example
                                {
                                    Id = x.ID,
                                    ExampleText = x.Example,
                                    Url = x.URL
                                }).ToList())
                        }).ToList().OrderBy(x => x.Id).ToArray());
            }
        }
    }
}
