/*
 * Shows the students the current user registered and opens one student's exam registration when it
 * is selected. Each time the page appears it fetches the students for the signed-in user's ID,
 * then sets Students and IsItemsExist so the bound view can refresh. Selecting a student fetches
 * that student's exam registrations and pushes a RegistrationDataView for the first one. Both
 * service calls run inside ServiceCaller.CallServiceFunction.
 */
using Flurl.Http;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.UserControls;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.ParentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentsListView : ContentPage
    {
        bool _isItemsExist;
        RegisteredStudentsByOtherViewModel[] _students;

        public StudentsListView()
        {
            InitializeComponent();
        }

        public RegisteredStudentsByOtherViewModel[] Students
        {
            set
            {
                // Arrays compare by reference, so assigning the same array instance again raises
                // no change notification.
                if (value == _students) return;
                _students = value;
                OnPropertyChanged(nameof(Students));
            }
            get { return _students; }
        }
        public IAsyncCommand<RegisteredStudentsByOtherViewModel> StudentSelectedCommand
        {
            get
            {
                // The getter builds a new command object every time the binding reads it.
                return new AsyncCommand<RegisteredStudentsByOtherViewModel>(async (student) =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        RegistrationsClient _preRegistrationsClient = new RegistrationsClient();

                        // The student's ID is passed with -1 for each of the three remaining
                        // arguments.
                        ApiResultOfListOfRegistrationsToExamViewModel oldRegistrationResponse = await _preRegistrationsClient.GetRegistrationsToExamAsync(student.ID, -1, -1, -1);

                        if (await SharedCommands.CheckApiResponse(oldRegistrationResponse, "OPP00|RES00|RES-1|RES02", null, null, false, true,
                            "Get old registration", null))
                        {
                            // Only the first element of the returned list reaches the next page.
                            await SharedStatuses.NavigationService.PushAsync(new RegistrationDataView(oldRegistrationResponse.ResultObject[0]));
                        }

                        return 0;
                    });
                });
            }
        }
        public bool IsItemsExist
        {
            set
            {
                if (value == _isItemsExist) return;
                _isItemsExist = value;
                OnPropertyChanged(nameof(IsItemsExist));
            }
            get { return _isItemsExist; }
        }

        /// <summary>
        /// This runs on every appearance, so the list reloads whenever the user returns to this
        /// page.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                RegistrationsClient _preRegistrationsClient = new RegistrationsClient();

                // Get students.
                ApiResultG<RegisteredStudentsByOtherViewModel[]> usersResponse = await _preRegistrationsClient.GetRegisteredStudentsByOtherAsync(SharedStatuses.Ibda.IbdaUser.ID);

                // If the check fails, Students and IsItemsExist keep their earlier values.
                if (await SharedCommands.CheckApiResponse(usersResponse, ignoredValidationStatuses: "OPP00|NotFound"))
                {
                    this.Students = usersResponse.ResultObject;
                    // A null result gives null, which is not equal to true, so the flag becomes
                    // false, just as it does for an empty array.
                    IsItemsExist = Students?.Any() == true;
                }

                return 0;
            });
        }
    }
}
