/*
 * Drives a four-step wizard for a registration's course requirements: an essay step, an
 * attachments step, a prerequisites list and a form for editing one prerequisite. The constructor
 * starts loading the user's saved requirements record, which fills StudentCourseRequirements and
 * seeds Attachments. The essay and attachments commands read that record, so they rely on the load
 * having set it. Attachments are added locally after upload and removed only by flagging
 * IsDeleted, and the whole collection is saved when the user leaves the attachments step, which
 * then fetches the prerequisites and advances. Editing a prerequisite selects it and moves
 * forward, and saving it steps back and reloads the list.
 */
using Acr.UserDialogs;

using FFImageLoading.Helpers.Exif;

using FluentValidation;

using Newtonsoft.Json;

using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using RenbeBex.Views.Tamyouz.ProgramHandouts;

using Rg.Plugins.Popup.Services;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Timers;

using XamForms.Enhanced.Extensions;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

using Timer = System.Timers.Timer;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{
    public class TamyouzCourseRequirementsVm : NavigableVm
    {

        /// <summary>
        /// Each client is created once per view model and reused by every command that calls it.
        /// </summary>
        readonly CourseRequirementsClient _courseRequirementsClient = new CourseRequirementsClient();
        readonly UserPrerequisitsClient _userPrerequisitsClient = new UserPrerequisitsClient();
        readonly Registeration _registration;
        private UserPrerequisit _currentUserPrerequisit;
        /// <summary>
        /// Holds every attachment, including those flagged as deleted; AttachmentsToDisplay is the
        /// filtered copy.
        /// </summary>
        ObservableCollection<CourseRequirementAttachments> _attachments = new ObservableCollection<CourseRequirementAttachments>();
        StudentCourseRequirements _studentCourseRequirements;
        private List<UserPrerequisit> _userPrerequisites;
        public TamyouzCourseRequirementsVm(Registeration registration)
        {
            _registration =registration;
            // Started without awaiting, so StudentCourseRequirements stays null until the load
            // succeeds.
            LoadCourseRequirementsIfExist();
        }
        public override string Title => "Course Requirements";
        public StudentCourseRequirements StudentCourseRequirements
        {
            get { return _studentCourseRequirements; }
            set {SetProperty(ref _studentCourseRequirements, value); }
        }

        /// <summary>
        /// Only three titles are given, while WizardItems lists four entries.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
        {
            TranslateExtension.Translate("Basic Information"),TranslateExtension.Translate("Attachments"),
            TranslateExtension.Translate("List of requirements")
        };

        /// <summary>
        /// Entries are in step order: essay, attachments, prerequisites list, then the
        /// single-prerequisite form reached through EditPrerequisiteCommand.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_TamyouzEssayStep), true),
            new WizardViewNavigationStatus(typeof(_AddAttachments), true),
            new WizardViewNavigationStatus(typeof(_CourseRequirementsList), true),
            new WizardViewNavigationStatus(typeof(_AddCourseRequirement),false),

        };


        /// <summary>
        /// Each read of this property builds a new command; it makes the tapped prerequisite
        /// current so the next step edits that same instance, then moves forward.
        /// </summary>
        public AsyncCommand<UserPrerequisit> EditPrerequisiteCommand => new AsyncCommand<UserPrerequisit>(async userPrerequisite =>
        {
                CurrentUserPrerequisit = userPrerequisite;

                CurrentUserPrerequisit.Prerequisit = userPrerequisite.Prerequisit;
                MoveToNext.Execute(null);
        });


        public UserPrerequisit CurrentUserPrerequisit
        {
            get => _currentUserPrerequisit;
            set => SetProperty(ref _currentUserPrerequisit, value);
        }


        /// <summary>
        /// Picks a file, validates it, uploads it and, on success, appends a new attachment marked
        /// IsNew with placeholder notes; nothing reaches the course record until
        /// AttachmentsNextCommand saves it.
        /// </summary>
        public IAsyncCommand AddFileCommand => new AsyncCommand(async () =>
          {
              await ServiceCaller.CallServiceFunction(async () =>
               {
                   var uploadDocumentService = new UploadDocumentService();
                   var pickedFile = await uploadDocumentService.PickFile(FileType.All);
                   if (!await ValidatePicked(pickedFile))
                       return default;
                   var (isUploadSuccess, url) = await uploadDocumentService.UploadFileAndGetUrl(pickedFile.FileName, pickedFile.DataArray, "Tamayoz", "CourseRequirements", "https://services.portal.example");
                   // The picked file is disposed after the upload, whether or not the upload
                   // succeeded.
                   pickedFile.Dispose();
                   if (!isUploadSuccess)
                       return default;

                   Attachments.Add(new CourseRequirementAttachments {
                       AttachmentURL = url,
                       ConsultantNotes = TranslateExtension.Translate("There is no"),
                       EmployeeNotes =TranslateExtension.Translate("There is no"),
                       CreatedBy = new User() { UserId = CurrentUser.ID },
                       IsNew = true});

                   // Adding to the collection does not notify the derived properties, since
                   // AttachmentsToDisplay is rebuilt on each read, so they are raised by hand.
                   OnPropertyChanged(nameof(Attachments));
                   OnPropertyChanged(nameof(AttachmentsToDisplay));
                   OnPropertyChanged(nameof(AttachmentsIsVisible));

                   return 0;
               });
          });

        public ObservableCollection<CourseRequirementAttachments> Attachments
        {
            get => _attachments;
            // Replacing the collection also invalidates the two properties computed from it.
            set {
                SetProperty(ref _attachments, value);
                OnPropertyChanged(nameof(AttachmentsToDisplay));
                OnPropertyChanged(nameof(AttachmentsIsVisible));
            }
        }


        /// <summary>
        /// A new filtered copy is built on each read; a null IsDeleted counts as not deleted
        /// because the test is != true.
        /// </summary>
        public ObservableCollection<CourseRequirementAttachments> AttachmentsToDisplay => new ObservableCollection<CourseRequirementAttachments>(_attachments.Where(x => x.IsDeleted != true));

        /// <summary>
        /// True when no attachment remains undeleted, e.g. for an empty list or one whose only item
        /// is flagged deleted.
        /// </summary>
        public bool AttachmentsIsVisible => !_attachments.Any(x => x.IsDeleted != true);

        /// <summary>
        /// The logged-in user, read from shared state on each access; its ID tags uploads, saves
        /// and the initial load.
        /// </summary>
        RenbeBex.Services.General.Contracts.User CurrentUser => SharedStatuses.Ibda.IbdaUser;
        public List<UserPrerequisit> UserPrerequisites
        {
            get {return _userPrerequisites; }
            set {
                SetProperty(ref _userPrerequisites, value); }
        }
       

        /// <summary>
        /// Only sets the flag, so the item stays in Attachments, goes out with the next save and
        /// still counts toward the 20-attachment limit in ValidatePicked.
        /// </summary>
        public IAsyncCommand<CourseRequirementAttachments> DeleteAttachmentCommand => new AsyncCommand<CourseRequirementAttachments>(async attachment =>
        {
            attachment.IsDeleted = true;

            OnPropertyChanged(nameof(AttachmentsToDisplay));
            OnPropertyChanged(nameof(AttachmentsIsVisible));

        });

        public IAsyncCommand<CourseRequirementAttachments> DisplayAttachmentCommand => new AsyncCommand<CourseRequirementAttachments>(async attachment =>
        {
            // The stored attachment URL is appended to a fixed base address before it is opened
            // outside the app.
            await Launcher.OpenAsync("https://services.example" + attachment.AttachmentURL);

        });
        /// <summary>
        /// Copies the local attachments, including IsNew and IsDeleted items, onto the loaded
        /// record and saves it; prerequisites load and the wizard advances only on a successful
        /// response, so a failed save keeps the user on this step.
        /// </summary>
        public IAsyncCommand AttachmentsNextCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                StudentCourseRequirements.Attachments = Attachments;
                StudentCourseRequirements.RegisterationID = _registration.ID;

                // CreatedBy is reset to the current user on every save, replacing any value from
                // the loaded record.
                StudentCourseRequirements.CreatedBy = new User { UserId = CurrentUser.ID };

                var response = await _courseRequirementsClient.SaveStudentCourseRequirementsAsync(StudentCourseRequirements);
               
                if (await response.CheckApiResponse())
                {
                    await LoadPrerequisitesAndMoveNext();
                
                }
                return 0;
            });
        });

        /// <summary>
        /// Validation runs before the service call, so an incomplete required prerequisite only
        /// shows an alert and nothing is sent.
        /// </summary>
        public IAsyncCommand SavePrerequisiteCommand => new AsyncCommand(async () =>
        {
            if (!await CurrentUserPrerequisiteIsValid())
                return;

            await ServiceCaller.CallServiceFunction(async () =>
            {

                CurrentUserPrerequisit.RegisterationID = _registration.ID;
                CurrentUserPrerequisit.UserId = new SystemUser() { UserID = SharedStatuses.Ibda.IbdaUser.ID };
                // The consultant note is cleared on every save of a prerequisite.
                CurrentUserPrerequisit.ConsultantNote = string.Empty;

                var response = await _userPrerequisitsClient.SaveUserPrerequisitAsync(CurrentUserPrerequisit);
               
                if (await response.CheckApiResponse())
                {

                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("saved"));

                    // Returns to the list step before the reload below finishes; the list
                    // refreshes when UserPrerequisites is reassigned.
                    MoveToPrevious.Execute(null);

                    (var success, int? id) = await TamyouzHelper.GetCurrentPeriodId(_registration.SystemPeriodIdAsInt);

                    // If the period lookup fails, the list is not reloaded even though the save
                    // already succeeded.
                    if (!success)
                        return 0;

             var listResponse= await _userPrerequisitsClient.GetAllPrerequisitesWithUserPrerequisitAsync(-1, _registration.ID,SharedStatuses.Ibda.IbdaUser.ID);
				  
                    if (await listResponse.CheckApiResponse())
                    {
                        UserPrerequisites = listResponse.ResultObject;
                    }
                }
                return default;
            });
        });

		public IAsyncCommand EssayMoveNextCommand
		{
			get
			{
				return new AsyncCommand(async () =>
				{
					// Rules are built on each execution: the essay URL is required, and the Google
					// Doc link is checked only when filled, so an empty link passes.
					var validator = new InlineValidator<StudentCourseRequirements>();
					validator.RuleFor(x => x.EssayURL).NotEmpty().WithMessage(TranslateExtension.Translate("A file must be uploaded\u00A0Essay."));
					validator.RuleFor(x => x.GoogleDocURL).Must(Validator.ValidUrl).When(x => Validator.IsFilled(x.GoogleDocURL))
						.WithMessage(TranslateExtension.Translate("You must enter a valid link."));
					if (validator.IsDataStepValid(StudentCourseRequirements))
					{
						MoveToNext.Execute(null);
					}
				});
			}
		}

		public IAsyncCommand OpenHandoutsCommand => new AsyncCommand(async () =>
        {
            await PopupNavigation.Instance.PushAsync(new TamyouzProgramHandoutsPopup(_registration));
        });


        /// <summary>
        /// Completing the wizard only shows the shared end message; all saving happens in the step
        /// commands.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }


        /// <summary>
        /// Rejects in order: no file picked, more than 500000 bytes, 20 or more attachments already
        /// held, then the shared picker checks. Example: a 600000-byte file gets the size alert and
        /// the upload is skipped.
        /// </summary>
        async Task<bool> ValidatePicked(CustomFileData pickedFile)
        {
            if (pickedFile == null)
                return false;

				if (pickedFile.Length > 500000) // 0.5 MB
                {
						await Task.Delay(500);

						await
							 UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Sorry, the file size should not exceed half a megabyte"));

						return false;
				}

				// Counts every item in Attachments, including those flagged deleted.
				if (Attachments.Count >= 20)
				{
					await
						 UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Maximum of 20 attachments"));

					return false;
				}

				if (!await RenbeBex.UserControls.FilePicker.ValidateSelectedFileDefault(pickedFile))
                return false;

            return true;
        }


        /// <summary>
        /// Only a required prerequisite without a value can fail, and the else-if chain adds at
        /// most one message, from the first of IsFile, IsValue and IsDate that is true. Example: a
        /// required date left empty alerts "* You have to choose a date" and returns false. A
        /// required item with none of the three flags leaves the message empty and passes.
        /// </summary>
        async Task<bool> CurrentUserPrerequisiteIsValid()
        {
            var errorBuilder = new System.Text.StringBuilder();

            if (CurrentUserPrerequisit.Prerequisit.IsRequired == true && !CurrentUserPrerequisit.HasValue)
            {
                if (CurrentUserPrerequisit.IsFile)
                {
                    errorBuilder.AppendLine(TranslateExtension.Translate("* File must be attached"));
                }

                else if (CurrentUserPrerequisit.IsValue)
                {
                    errorBuilder.AppendLine(TranslateExtension.Translate("* You have to enter a value"));
                }

                else if (CurrentUserPrerequisit.IsDate)
                {
                    errorBuilder.AppendLine(TranslateExtension.Translate("* You have to choose a date"));
                }
            }


            var resultMessage = $"{errorBuilder}";

            if (Validator.IsFilled(resultMessage))
            {
                await UserDialogs.Instance.NewAlertAsync(resultMessage);
                return false;
            }


            return true;
        }

     

        /// <summary>
        /// Fetches the user's saved requirements; a null result is replaced by a fresh record tied
        /// to this user and registration. Its attachments are appended to the local collection
        /// rather than replacing it.
        /// </summary>
        async Task LoadCourseRequirementsIfExist()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var response = await _courseRequirementsClient.GetUserCourseDetailsAsync(CurrentUser.ID);
                if (await response.CheckApiResponse())
                {
                    StudentCourseRequirements = response.ResultObject ?? new StudentCourseRequirements {
                        CreatedBy = new User { UserId =SharedStatuses.Ibda.IbdaUser.ID},
                        RegisterationID = _registration.ID };

                    OnPropertyChanged(nameof(StudentCourseRequirements));

                    Attachments.AddRange(StudentCourseRequirements.Attachments);

                    OnPropertyChanged(nameof(Attachments));
                    OnPropertyChanged(nameof(AttachmentsToDisplay));
                    OnPropertyChanged(nameof(AttachmentsIsVisible));
                }

                return 0;
            });

        }

        /// <summary>
        /// Runs only after the attachments step saves successfully; a failed period lookup or list
        /// request leaves the wizard on the current step.
        /// </summary>
        private async Task LoadPrerequisitesAndMoveNext()
        {
            (var success, int? id) = await TamyouzHelper.GetCurrentPeriodId();

            if (!success)
                return;


            var listResponse = await _userPrerequisitsClient.GetAllPrerequisitesWithUserPrerequisitAsync(-1, _registration.ID, SharedStatuses.Ibda.IbdaUser.ID);
            if (await listResponse.CheckApiResponse())
            {
                // Assigning through the property raises change notification for the list step
                // before the move.
                UserPrerequisites = listResponse.ResultObject;
                MoveToNext.Execute(null);
            }
        }
    }
}
