/*
 * Runs a multi-step wizard in which a parent or teacher registers students for the Kangaroo exam.
 * The steps find an existing student or add one through a compact form, then collect basic data,
 * school and exam location before saving. RegisterByDelegationCommand validates the compact form,
 * creates the user and loads the full profile into Student. SaveCommand later uses Student as the
 * registration's UserID. After a save the wizard goes back to its first step so another student
 * can be registered.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Behaviors;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;

using COMMONCS = RenbeBex.Services.CommonContracts;
using GNRL = RenbeBex.Services.General.Contracts;
using KNGR = RenbeBex.Services.Kangaroo.Contracts;
using UPSCC = RenbeBex.Services.UserProfileService.Contracts;
using UPSC = RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Helpers;

using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.Views.Service;

namespace RenbeBex.ViewModels.Kangaroo
{
    public class ParentRegistrationVm : KangarooRegistrationBaseVm
    {
        AddVerifiedUserDTO _compactRegistration = new AddVerifiedUserDTO();

        /// <summary>
        /// Only the Parent user type gets the parent title; every other type, not just Teacher,
        /// gets the teacher title.
        /// </summary>
        public override string Title => UserType == KNGR.KangarooUserType.Parent ?
                TranslateExtension.Translate("Kangaroo - Parent Registration") :
                TranslateExtension.Translate("Kangaroo - Teacher Registration");

        public override string[] StepIndicatorTitles => new[]
        {
            TranslateExtension.Translate("Search for a student"),
            TranslateExtension.Translate("basic information"),
            TranslateExtension.Translate("Student's school"),
            TranslateExtension.Translate("Test headquarters")
        };

        /// <summary>
        /// Each read builds a new array. The school step carries an action that assigns
        /// EducationalLevels from LoadEducationalLevels; no other step has one.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(Views.Kangaroo.ParentRegistration._SearchForStudent), true),
            new WizardViewNavigationStatus(typeof(Views.Kangaroo.ParentRegistration._CompactRegistrationData), false),
            new WizardViewNavigationStatus(typeof(Views.Kangaroo.StudentRegistration._BasicData), true),
            new WizardViewNavigationStatus(typeof(Views.Kangaroo.StudentRegistration._StudentSchool), true, async () => EducationalLevels = await LoadEducationalLevels()),
            new WizardViewNavigationStatus(typeof(Views.Kangaroo.StudentRegistration._ExamLocationForCoordinator), true)
        };

        /// <summary>
        /// Nothing is sent unless the compact form passes validation. The new user is stamped with
        /// the signed-in user as its creator, and the returned ID is then used to fetch the full
        /// profile. Student is set and the wizard moves forward one step only when both responses
        /// pass their checks.
        /// </summary>
        public ICommand RegisterByDelegationCommand => new AsyncCommand(async () =>
        {
            if (await IsRegistrationDataValid())
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    UsersClient _client = new UsersClient();
                    CompactRegistration.CreatedBy = IbdaUser.ID;
                    var userIdResponse = await _client.AddVerifiedUserAsync(CompactRegistration).ConfigureAwait(true);

                    if (await SharedCommands.CheckApiResponse(userIdResponse, "OPP00|RES00|RES-1|RES02").ConfigureAwait(true))
                    {
                        var Id = userIdResponse.ResultObject;

                        // This is a different UsersClient from the one above: it comes from the
                        // user-profile service and returns the full user record.
                        UPSC.UsersClient usersClient = new UPSC.UsersClient();
                        var userResponse = await usersClient.GetByUserIdAsync(Id).ConfigureAwait(true);

                        if (await SharedCommands.CheckApiResponse(userResponse, "RES02").ConfigureAwait(true))
                        {
                            Student = userResponse.ResultObject;
                            MoveToNext.Execute(null);
                        }
                    }
                    return _ = 0;
                }).ConfigureAwait(true);
            }

        });

        /// <summary>
        /// Checks every field instead of stopping at the first failure, so the user sees all
        /// problems in one alert. For example, an empty first name and a malformed mobile give a
        /// two-line message and a false result. A form with no failures leaves the builder empty
        /// and returns true.
        /// </summary>
        private async Task<bool> IsRegistrationDataValid()
        {
            StringBuilder areYouSureQuestion = new StringBuilder();

            if (!Validator.IsFilled(CompactRegistration.FirstName))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* First name must be written"));
            }
            if (!Validator.IsFilled(CompactRegistration.SecondName))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* The second name must be written"));
            }
            if (!Validator.IsFilled(CompactRegistration.ThirdName))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* The third name must be written"));
            }
            if (!Validator.IsFilled(CompactRegistration.FamilyName))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* The fourth name must be written"));
            }
            if (CompactRegistration.Nationality == null)
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* Nationality must be chosen"));
            }
            // Birth date is checked only for non-Saudi users; for Saudi users any value passes.
            if (!CompactRegistration.IsSaudi && !Validator.ValidPastDate(CompactRegistration.BirthDate))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* You must choose a correct date of birth."));
            }
            if (!Validator.NationalIdNumber(CompactRegistration.NationalID))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* The civil registry number must be written correctly."));
            }
            if (!Validator.NotNullValidSaudiMobileNumber(CompactRegistration.Mobile))
            {
                areYouSureQuestion.AppendLine(TranslateExtension.Translate("* Mobile number must be typed correctly"));
            }

            var errorMsg = areYouSureQuestion.ToString();

            // An empty collected text is the only success test, so each failed check must add a
            // non-blank line.
            if (string.IsNullOrWhiteSpace(errorMsg))
            {
                return true;
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(
                     errorMsg,
                     TranslateExtension.Translate("Error"),
                     TranslateExtension.Translate("OK"));
                return false;
            }

        }

        /// <summary>
        /// The last step's save (its view binds SaveCommand): registers the student found or added,
        /// then goes back to the search for the next student.
        /// </summary>
        public ICommand SaveCommand => new AsyncCommand(async () =>
        {
            // Returns without a message of its own if the exam-location data fail validation.
            if (!await IsExamLocationDataValid())
                return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var registration = GetRegistrationObject();
                // Student is set either by the search step or by RegisterByDelegationCommand; this
                // ties the registration built from the wizard fields to that user.
                registration.UserID = Student.ID;
                if (await SharedCommands.CheckApiResponse(await new RegistrationsClient().CreateAsync(registration)))
                {
                    // Clearing Student and setting CurrentIndex to 0 before navigating back leaves
                    // the search step empty for the next student.
                    Student = null;
                    CurrentIndex = 0;
                    await MoveToPreviousViewAction(CurrentIndex);
                }
                return 0;
            });
        });

        /// <summary>
        /// Overrides the wizard's end step to show the shared end-of-wizard message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

    }
}
