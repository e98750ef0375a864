/*
 * Runs a two-step wizard for completing a project's registration: a questions step followed by an
 * attachments step. InitializeDataAsync fetches the project, loads its questions and sets the
 * editing flags from the project status. MoveToNext then saves or reloads answers, builds
 * SelectedAnsweresIDs, and from those either loads the user's stored files or filters the file
 * template to the codes the answers call for. The attachments step saves template uploads or
 * replacement files, and the committee commands post a new status and leave the page.
 * InitializeDataAsync must finish before any step runs, since every later call reads
 * ProjectEntity.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Services.Bebras;
using RenbeBex.Services.Bebras.Contracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views;
using RenbeBex.Views.Ibda.CompleteProject;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.ViewModels.Ibda
{
    public class CompleteProjectParentViewModel : NavigableVm
    {
        /// <summary>
        /// One client instance is created per view model and is used for every server call made
        /// here: project data, questions, templates, user files and status updates.
        /// </summary>
        readonly CompleteProjectsClient completeProjectClient = new CompleteProjectsClient();
        public override string Title => "استكمال تسجيل المشروع";
        public ProjectEntity ProjectEntity { get; set; }
        private List<ProjectQuestionEntity> _projectQuestions;

        /// <summary>
        /// Holds only the questions of type "IQT01" as last loaded by LoadQuestions. The answer
        /// objects inside carry the IsSelected flags that SaveQuestionsAnswers and
        /// LoadAlreadyAnsweredQuestionsAnswers read.
        /// </summary>
        public List<ProjectQuestionEntity> ProjectQuestions
        {
            get { return _projectQuestions; }
            private set { SetProperty(ref _projectQuestions, value); }
        }
        private bool _questionsEnabled;
        private bool _uploadAllFiles;
        private bool _hasfiles;

        /// <summary>
        /// True only when FillFiles gets a Founded result with at least one user file.
        /// LoadFilesTemplate sets it back to false, so it and TemplateVisible are not both true
        /// after a template load.
        /// </summary>
        public bool HasFiles
        {
            get { return _hasfiles; }
            private set { SetProperty(ref _hasfiles, value); }
        }

        protected StudentRegisterDto CurrentRegistration;
        private bool _templateVisible;

        /// <summary>
        /// True when the filtered file template has at least one entry. MoveToNext uses it on the
        /// attachments step to choose between SaveFilesFromTemplate and SaveReturnedFiles.
        /// </summary>
        public bool TemplateVisible
        {
            get { return _templateVisible; }
            private set { SetProperty(ref _templateVisible, value); }
        }

        /// <summary>
        /// Set by LoadFilesTemplate to the template entries whose FileCode was chosen from the
        /// answers. It is a plain auto-property and raises no change notification of its own.
        /// </summary>
        public List<ProjectFile> TemplateFiles { get; set; }

        /// <summary>
        /// Set by FillFiles, with UploadFileVisible and ReturnFileVisible already computed for each
        /// file. SaveReturnedFiles reads it without a null check, so FillFiles must have succeeded
        /// first.
        /// </summary>
        public List<UserProjectFile> ProjectFiles { get; set; }

        /// <summary>
        /// When true, the questions step is editable and MoveToNext saves the answers before
        /// advancing. InitializeDataAsync sets it from the project status, and EditQuestionsCommand
        /// turns it on.
        /// </summary>
        public bool QuestionsEnabled
        {
            get { return _questionsEnabled; }
            private set { SetProperty(ref _questionsEnabled, value); }
        }


        public bool UploadAllFiles
        {
            get { return _uploadAllFiles; }
            private set { SetProperty(ref _uploadAllFiles, value); }
        }
        /// <summary>
        /// Set together with QuestionsEnabled in InitializeDataAsync. It is true only for a
        /// PendingAttachedProjectForms project whose user files are already saved. On the
        /// attachments step it is one of the three flags that keep saving active.
        /// </summary>
        public bool ChangeAnswersEnabled { get; set; }
        /// <summary>
        /// True only when the project is PendingApprovalOfScientificCommittee and the current user
        /// belongs to the scientific committee. FillFiles then hides every upload button and shows
        /// return buttons on files with status "AST01".
        /// </summary>
        public bool IsReviewingByCommettee { get; set; }
        public User CurrentUser { get; set; } = SharedStatuses.Ibda.IbdaUser;

        public CompleteProjectParentViewModel()
        {
        }

        /// <summary>
        /// The two steps, questions then attachments, map to CurrentIndex 0 and 1 in MoveToNext.
        /// The same order is used by the two titles in StepIndicatorTitles. A new array is built on
        /// each read.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new WizardViewNavigationStatus[]
                {
                    new WizardViewNavigationStatus(typeof(_ProjectQuestions)),
                    new WizardViewNavigationStatus(typeof(_ProjectAttachments))
            };
            }

        }

        /// <summary>
        /// True only for a ReturnedFromScientificCommittee project opened by a user outside the
        /// committee. It keeps the attachments step saving even when both question flags are false.
        /// </summary>
        private bool _isFixingRejectedFiles;

        /// <summary>
        /// Runs inside ServiceCaller.CallServiceFunction and returns 0 on every path. Any
        /// exception, including a null projectId (.Value throws) or an empty project list
        /// (ProjectEntity stays null and the status read throws), ends in the generic error alert
        /// with the flags only partly set.
        /// </summary>
        public async Task InitializeDataAsync(int? projectId = -1)
        {
            Student = SharedStatuses.Ibda.IbdaUser;
            await ServiceCaller.CallServiceFunction(
               async () =>
               {
                   try
                   {
                       UploadAllFiles = false;
                       // A committee member passes -1 as the user id instead of their own ID.
                       // FillFiles uses the same rule.
                       APIResult result =
                       await completeProjectClient.GetProjectDataAsync(projectId.Value, (SharedStatuses.Ibda.IsScientificCommeettee) ? -1 : SharedStatuses.Ibda.IbdaUser.ID);
                       if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                       {
                           // The server returns a list, and only its first project is kept.
                           ProjectEntity =
                                JsonConvert.DeserializeObject<List<ProjectEntity>>(result.ResultObject.ToString()).FirstOrDefault();
                           var ProjectStatus = (ProjectStatuses)ProjectEntity.ProjectStatusID;
                           // Questions are loaded before the switch so that ProjectQuestions is
                           // already filled whichever case runs. LoadQuestions reads
                           // ProjectEntity.ProjectID, so it cannot move above the deserialization.
                           await LoadQuestions();
                           switch (ProjectStatus)
                           {
                               #region New Project Registeration
                               case ProjectStatuses.PendingAttachedProjectForms:
                                   {
                                       // Once the user's files are saved, the answers start
                                       // read-only and ChangeAnswersEnabled is set instead.
                                       // Otherwise the questions open for editing.
                                       if (ProjectEntity.IsUserProjectFileSaved)
                                       {
                                           QuestionsEnabled = false;
                                           ChangeAnswersEnabled = true;
                                       }
                                       else
                                       {
                                           QuestionsEnabled = true;
                                           ChangeAnswersEnabled = false;
                                       }


                                   }
                                   break;
                               #endregion


                               #region Returned From Commettee
                               case ProjectStatuses.ReturnedFromScientificCommittee:
                                   {
                                       IsReviewingByCommettee = false;
                                       // A student opening a returned project is put into
                                       // file-fixing mode. A committee member opening the same
                                       // project is not.
                                       _isFixingRejectedFiles = !SharedStatuses.Ibda.IsScientificCommeettee;
                                       QuestionsEnabled = false;
                                       ChangeAnswersEnabled = false;
                                   }
                                   break;

                               #endregion


                               #region Sent To Commettee
                               case ProjectStatuses.PendingApprovalOfScientificCommittee:
                                   {
                                       _isFixingRejectedFiles = false;
                                       // Only in this status can committee review mode turn on,
                                       // and only for a committee member.
                                       IsReviewingByCommettee = SharedStatuses.Ibda.IsScientificCommeettee;
                                       QuestionsEnabled = false;
                                       ChangeAnswersEnabled = false;
                                   }
                                   break;

                               #endregion


                               #region Rejected from Commettee & Accepted
                               case ProjectStatuses.RejectedFormScientificCommittee:
                               case ProjectStatuses.AcceptedFormScientificCommittee:
                                   {
                                       _isFixingRejectedFiles = false;
                                       IsReviewingByCommettee = false;
                                       QuestionsEnabled = false;
                                       ChangeAnswersEnabled = false;
                                   }
                                   break;

                               #endregion

                               // This status changes no flag, so all flags keep their current
                               // values. On a new instance those are false.
                               case ProjectStatuses.EvaluatedInCentralExhibitions:
                                   break;

                               // Statuses not listed above make the questions read-only but leave
                               // _isFixingRejectedFiles and IsReviewingByCommettee unchanged.
                               default:
                                   {
                                       QuestionsEnabled = false;
                                       ChangeAnswersEnabled = false;
                                   }
                                   break;
                           }
                       }
                       return 0;
                   }
                   catch (Exception ex)
                   {
                       await Application.Current.MainPage.DisplayAlert("حدث خطأ", "لم يتم إتمام العملية", MarkupExtension.TranslateExtension.Translate("OK"));
                       return 0;
                   }
               });
        }

        /// <summary>
        /// Needs ProjectEntity to be set. On any result other than Founded, ProjectQuestions is
        /// left as it was, so earlier selections stay in place.
        /// </summary>
        public async Task LoadQuestions()
        {
            APIResult result =
                await completeProjectClient.GetProjecQuestiontDataAsync(ProjectEntity.ProjectID);
            if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                List<ProjectQuestionEntity> projectQuestionsList = JsonConvert.DeserializeObject<List<ProjectQuestionEntity>>(result.ResultObject.ToString());
                // Questions of any other type are dropped here, so they are never validated or
                // sent back by SaveQuestionsAnswers.
                projectQuestionsList = projectQuestionsList.Where(a => a.QuestionType == "IQT01").ToList();
                foreach (var question in projectQuestionsList)
                {
                    // Questions 13 and 14 are marked single-select. Every other question gets
                    // false, which overwrites whatever value came from the server.
                    question.IsSingleSelected = question.QuestionID == 13 || question.QuestionID == 14;
                }
                ProjectQuestions = projectQuestionsList;
            }

        }



        /// <summary>
        /// Holds answer IDs as strings. It is rebuilt from the IsSelected flags by both
        /// SaveQuestionsAnswers and LoadAlreadyAnsweredQuestionsAnswers, and LoadFilesTemplate
        /// reads it to decide which template files to show.
        /// </summary>
        public List<string> SelectedAnsweresIDs { get; set; }
        /// <summary>
        /// Returns true only when every question has at least one selected answer and the server
        /// reports Succeeded. The loading indicator is hidden on each return path.
        /// </summary>
        public async Task<bool> SaveQuestionsAnswers()
        {
            UserDialogs.Instance.ShowLoading();

            var list = ProjectQuestions;
            SelectedAnsweresIDs = new List<string>();
            var isValid = false;
            foreach (var item in list)
            {
                // The flag is reset for each question, so after the loop it reflects only the last
                // question checked.
                isValid = false;
                foreach (var answer in item.QuestionAnswers)
                {
                    if (answer.IsSelected)
                    {
                        SelectedAnsweresIDs.Add(answer.AnswerID.ToString());
                        isValid = true;
                    }
                }
                if (!isValid)
                {
                    UserDialogs.Instance.Alert("يجب الإجابة على جميع الأسئلة", "خطأ", "حسناً");
                    // Stops at the first question with no answer, so one alert is shown and the
                    // IDs collected so far are left partly filled.
                    break;
                }
            }
            // When ProjectQuestions is empty the loop never runs, isValid stays false, and the
            // method returns false without showing any alert.
            if (!isValid)
            {
                UserDialogs.Instance.HideLoading();
                return false;
            }

            // Sends every selected answer ID along with status 14 for this project and user.
            var questionAnswerDTO = new ProjectCompletionQuestionsAnswersDTO()
            {
                CurrentUserId = SharedStatuses.Ibda.IbdaUser.ID,
                ProjectId = ProjectEntity.ProjectID,
                ProjectStatusId = 14,
                QuestionsAnswers = SelectedAnsweresIDs
            };
            var result =
                await completeProjectClient.UpdateProjectPhase2Async(questionAnswerDTO);
            UserDialogs.Instance.HideLoading();
            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                // Reloads from the server after a save, so ProjectQuestions matches what was
                // stored. This happens before LoadFilesTemplate runs in MoveToNext.
                await LoadQuestions();
                return true;
            }
            UserDialogs.Instance.Alert(result.ResultMessage, result.ResultCode, "حسناً");

            return false;

        }


        /// <summary>
        /// Rebuilds SelectedAnsweresIDs from the current IsSelected flags without checking that
        /// every question is answered. MoveToNext uses it on the read-only path so that
        /// LoadFilesTemplate still has answers to work from.
        /// </summary>
        public async Task LoadAlreadyAnsweredQuestionsAnswers()
        {
            var list = ProjectQuestions;
            SelectedAnsweresIDs = new List<string>();
            foreach (var item in list)
            {
                foreach (var answer in item.QuestionAnswers)
                {
                    if (answer.IsSelected)
                    {
                        SelectedAnsweresIDs.Add(answer.AnswerID.ToString());
                    }
                }
            }
        }


        /// <summary>
        /// Saves replacement files for the user's existing attachments and returns true only on
        /// Succeeded. On success it shows a confirmation and refreshes ProjectFiles through
        /// FillFiles.
        /// </summary>
        public async Task<bool> SaveReturnedFiles()
        {
            UserDialogs.Instance.ShowLoading();
            // Every file that FillFiles marked uploadable must have a new URL. Otherwise nothing
            // is sent and the method returns false.
            if (ProjectFiles.Any(a => a.UploadFileVisible && string.IsNullOrEmpty(a.NewFileURL)))
            {
                UserDialogs.Instance.Alert("يجب رفع الملفات المطلوبة", "", "تنبيه");
                UserDialogs.Instance.HideLoading();
                return false;
            }

            List<UserProjectFile> files = new List<UserProjectFile>();
            // Only files with a newly uploaded URL are sent. Each is given status "AST01" and
            // keeps its existing name and attachment type code.
            foreach (var item in ProjectFiles.Where(a => !string.IsNullOrEmpty(a.NewFileURL)))
            {
                files.Add(new UserProjectFile()
                {
                    Name = item.Name,
                    AttachmentTypeCode = item.AttachmentTypeCode,
                    AttachmentURL = item.NewFileURL,
                    StatusCode = "AST01",
                    ProjectID = ProjectEntity.ProjectID
                });
            }

            // IsUpdated is true here and false in SaveFilesFromTemplate, which separates replacing
            // existing files from a first submission.
            ProjectUserFilesDTO projectUserFilesDTO = new ProjectUserFilesDTO()
            {
                IsUpdated = true,
                ProjectID = ProjectEntity.ProjectID,
                UserAttachment = files,
                UserID = SharedStatuses.Ibda.IbdaUser.ID,
            };


            APIResult result =
                await completeProjectClient.SaveUserProjectFileAsync(projectUserFilesDTO);

            UserDialogs.Instance.HideLoading();
            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                UserDialogs.Instance.Alert("تم رفع الملفات", "تمت العملية بنجاح", "حسناً");
                await FillFiles();
                return true;
            }
            else
            {
                // On failure this alert shows a fixed message rather than result.ResultMessage,
                // with the result code as its title.
                UserDialogs.Instance.Alert("لا يمكن التعديل على بيانات المشروع الآن", result.ResultCode, "حسناً");
                return false;
            }
        }

        /// <summary>
        /// Submits the files uploaded against the filtered template. When TemplateVisible is true,
        /// every template entry must have a new URL before anything is sent.
        /// </summary>
        public async Task<bool> SaveFilesFromTemplate()
        {
            UserDialogs.Instance.ShowLoading();
            // When TemplateVisible is false the completeness check is skipped. MoveToNext calls
            // this method only when TemplateVisible is true.
            if (TemplateVisible)
            {
                if (TemplateFiles.Any(a => string.IsNullOrEmpty(a.NewFileURL)))
                {
                    UserDialogs.Instance.Alert("يجب رفع جميع الملفات", "", "تنبيه");
                    UserDialogs.Instance.HideLoading();
                    return false;
                }
            }

            List<UserProjectFile> files = new List<UserProjectFile>();
            // The template's ArabicName becomes the file name and FileID becomes the attachment
            // type code. No per-file ProjectID is set, because the DTO carries it.
            foreach (var item in TemplateFiles.Where(a => !string.IsNullOrEmpty(a.NewFileURL)))
            {
                files.Add(new UserProjectFile()
                {
                    Name = item.ArabicName,
                    AttachmentTypeCode = item.FileID.ToString(),
                    AttachmentURL = item.NewFileURL,
                    StatusCode = "AST01"
                });
            }

            ProjectUserFilesDTO projectUserFilesDTO = new ProjectUserFilesDTO()
            {
                IsUpdated = false,
                ProjectID = ProjectEntity.ProjectID,
                UserAttachment = files,
                UserID = SharedStatuses.Ibda.IbdaUser.ID,
            };


            var result =
                await completeProjectClient.SaveUserProjectFileAsync(projectUserFilesDTO);

            UserDialogs.Instance.HideLoading();
            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                UserDialogs.Instance.Alert("تم رفع الملفات", "تمت العملية بنجاح", "حسناً");
                await FillFiles();
                return true;
            }
            else
            {
                UserDialogs.Instance.Alert(result.ResultMessage, result.ResultCode, "حسناً");
                return false;
            }
        }

        /// <summary>
        /// Keeps only the template entries whose FileCode is chosen by the selected answers.
        /// SelectedAnsweresIDs must already be filled, which MoveToNext ensures by saving or
        /// reloading the answers first.
        /// </summary>
        public async Task LoadFilesTemplate()
        {
            APIResult result =
                       await completeProjectClient.GetProjectFileTemplateAsync();
            if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                var projectFileTemplate = JsonConvert.DeserializeObject<List<ProjectFile>>(result.ResultObject.ToString());

                // Codes "1", "A1" and "B1" are added on every load. The blocks below each add
                // codes when a single answer ID, or a pair of answer IDs, is present in
                // SelectedAnsweresIDs.
                List<string> visibleFileCodes = new List<string>();
                // ALWAYS VISIBLE
                visibleFileCodes.Add("1");
                visibleFileCodes.Add("A1");
                visibleFileCodes.Add("B1");
                // Has Robot
                if (SelectedAnsweresIDs.Contains("71"))
                {
                    visibleFileCodes.Add("7");
                }
                // Need IRB-Human Not Published
                if (SelectedAnsweresIDs.Contains("61") && SelectedAnsweresIDs.Contains("69"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("5A");
                }
                // Need IRB-Human Published
                if (SelectedAnsweresIDs.Contains("61") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("5B");
                    visibleFileCodes.Add("C1");
                }
                //// Need IRB-Animal Not Published
                if (SelectedAnsweresIDs.Contains("62") && SelectedAnsweresIDs.Contains("69"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("4");
                    visibleFileCodes.Add("IRB");
                }
                //// Need IRB-Animal Published
                if (SelectedAnsweresIDs.Contains("62") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("4");
                    visibleFileCodes.Add("IRB");
                    visibleFileCodes.Add("C1");
                }
                ////SWA-Wild
                if (SelectedAnsweresIDs.Contains("63") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("6A");
                    visibleFileCodes.Add("C1");
                }
                ////SWA-Rare
                if (SelectedAnsweresIDs.Contains("64") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("6A");
                    visibleFileCodes.Add("C1");
                    visibleFileCodes.Add("3");
                }
                ////SWA-Subsequelize Expertise
                if (SelectedAnsweresIDs.Contains("65") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("6A");
                    visibleFileCodes.Add("C1");
                    visibleFileCodes.Add("6B");
                }
                ////SWU
                if (SelectedAnsweresIDs.Contains("66") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("3");
                    visibleFileCodes.Add("C1");
                }
                ////Need Other Approvals NOT Published
                if (SelectedAnsweresIDs.Contains("67") && SelectedAnsweresIDs.Contains("69"))
                {
                    visibleFileCodes.Add("3");
                }
                ////Need Other Approvals Published
                if (SelectedAnsweresIDs.Contains("67") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("3");
                    visibleFileCodes.Add("C1");
                }
                ////Need Copyrights Published
                if (SelectedAnsweresIDs.Contains("68") && SelectedAnsweresIDs.Contains("70"))
                {
                    visibleFileCodes.Add("2");
                    visibleFileCodes.Add("3");
                    visibleFileCodes.Add("C1");
                }

                // Several blocks can add the same code. For example, answers 61, 62 and 70 give 1,
                // A1, B1, 2, 5B, C1, 2, 4, IRB, C1, which reduces to 1, A1, B1, 2, 5B, C1, 4, IRB.
                visibleFileCodes = visibleFileCodes.Distinct().ToList();
                // Entries whose FileCode matches none of the chosen codes are removed. Chosen
                // codes with no matching template entry are simply ignored.
                projectFileTemplate = projectFileTemplate.Where(c => visibleFileCodes.Contains(c.FileCode)).ToList();
                TemplateFiles = projectFileTemplate;
                TemplateVisible = projectFileTemplate != null && projectFileTemplate.Any();
                // Clearing HasFiles means that on the attachments step the template takes the
                // place of any previously loaded user files.
                HasFiles = false;
            }
            else
            {
                // On any non-Founded result both flags go false. TemplateFiles keeps its previous
                // value.
                TemplateVisible = HasFiles = false;
            }
        }

        /// <summary>
        /// Loads the user's stored files and decides, for each one, whether it may be re-uploaded
        /// or returned. The lookup uses -1 as the user id for committee members.
        /// </summary>
        public async Task FillFiles()
        {
            APIResult result = await
                completeProjectClient.GetUserProjectFileAsync(ProjectEntity.ProjectID, (SharedStatuses.Ibda.IsScientificCommeettee) ? -1 : SharedStatuses.Ibda.IbdaUser.ID);
            if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                List<UserProjectFile> projectUserFileListDTO = JsonConvert.DeserializeObject<List<UserProjectFile>>(result.ResultObject.ToString());
                foreach (var file in projectUserFileListDTO)
                {
                    // Committee review mode, committee members and exhibition admins all hide the
                    // upload button. Only other users reach the status-based rule below.
                    if (IsReviewingByCommettee)
                    {
                        file.UploadFileVisible = false;
                    }
                    else if (SharedStatuses.Ibda.IsScientificCommeettee || SharedStatuses.Ibda.IsExhibitionAdmin)
                    {
                        file.UploadFileVisible = false;
                    }
                    else
                    {
                        // A file is uploadable when its status is "AST04", or when its status is
                        // "AST01" and it has no URL yet. For example, an "AST01" file that already
                        // has a URL stays hidden.
                        file.UploadFileVisible = file.StatusCode == "AST04" || (file.StatusCode == "AST01" && string.IsNullOrEmpty(file.AttachmentURL));
                    }
                    // The return button shows only during committee review, and only on files with
                    // status "AST01".
                    file.ReturnFileVisible = IsReviewingByCommettee && file.StatusCode == "AST01";
                }
                ProjectFiles = projectUserFileListDTO;
                // The null check does not protect the foreach above, which has already run over
                // the list.
                HasFiles = projectUserFileListDTO != null && projectUserFileListDTO.Any();
            }
            else
            {
                HasFiles = false;
            }

        }

        /// <summary>
        /// Two titles, in the same order as WizardItems.
        /// </summary>
        public override string[] StepIndicatorTitles => new string[]
              {
                                                                                "الأسئلة",
                                                                                "المرفقات",

              };

        /// <summary>
        /// On the first step this closes the page. On later steps it moves CurrentIndex back by one
        /// and passes the new index to MoveToPreviousViewAction. A new command is built on each
        /// read.
        /// </summary>
        public ICommand BackToSearchCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (CurrentIndex == 0)
                    {
                        await SharedStatuses.NavigationService.PopAsync();
                        return;
                    }
                    else
                    {
                        CurrentIndex -= 1;
                        await MoveToPreviousViewAction.Invoke(CurrentIndex);
                    }
                }, null, null);
            }

        }

        /// <summary>
        /// Sends status 17 with an empty note for this project and the current user. On success it
        /// shows a confirmation and leaves the page through EndOfWizard. On failure it shows the
        /// generic error and stays on the page.
        /// </summary>
        public ICommand CommetteeApprove
        {
            get
            {
                return new AsyncCommand(async () =>
                {

                    var result = await completeProjectClient.UpdateProjectStatusAsync(
                        ProjectEntity.ProjectID,
                        17,
                        "",
                        SharedStatuses.Ibda.IbdaUser.ID);
                    if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "تم إعتماد نماذج المشروع بنجاح", MarkupExtension.TranslateExtension.Translate("OK"));
                        await EndOfWizard();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("حدث خطأ", "لم يتم إتمام العملية", MarkupExtension.TranslateExtension.Translate("OK"));

                    }
                }, null, null);
            }
        }
        /// <summary>
        /// Works the same way as CommetteeApprove but sends status 15 and shows a different success
        /// message.
        /// </summary>
        public ICommand CommetteeReturnToStudent
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    var result = await completeProjectClient.UpdateProjectStatusAsync(
                         ProjectEntity.ProjectID,
                         15,
                         "",
                         SharedStatuses.Ibda.IbdaUser.ID);
                    if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "تم إرجاع الملفات للطالب بنجاح", MarkupExtension.TranslateExtension.Translate("OK"));
                        await EndOfWizard();
                    }
                    else
                    {

                        await Application.Current.MainPage.DisplayAlert("حدث خطأ", "لم يتم إتمام العملية", MarkupExtension.TranslateExtension.Translate("OK"));

                    }
                }, null, null);
            }
        }

        /// <summary>
        /// Makes the questions editable and reloads them from the server. If the reload returns
        /// Founded, any local selections made before are replaced.
        /// </summary>
        public Command EditQuestionsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    QuestionsEnabled = true;
                    await LoadQuestions();
                });
            }
        }

        /// <summary>
        /// The boolean result is ignored here, so this command neither advances the wizard nor
        /// reloads the file template.
        /// </summary>
        public Command SaveQuestionsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await SaveQuestionsAnswers();
                });
            }
        }

        public IAsyncCommand SearchForUserCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {

                    });
                }, null, null);
            }
        }

        private bool Validate()
        {
            string validationMessage =
                                        string.Empty;
            return string.IsNullOrEmpty(validationMessage);
        }

        /// <summary>
        /// Initialized from the shared user and set again at the start of InitializeDataAsync, so
        /// it follows the user who was current at that moment.
        /// </summary>
        User _student = SharedStatuses.Ibda.IbdaUser;
        public User Student
        {
            get => _student;
            set
            {
                SetProperty(ref _student, value);
            }
        }

        public ICommand ValidateStudentSchoolAndMoveNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (await IsSchoolDataValid())
                    {
                        base.MoveToNext.Execute(null);
                    }

                }, null, null);
            }
        }


        private async Task<bool> IsSchoolDataValid()
        {
            return true;

        }

        public ICommand SaveCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {

                }, null, null);
            }
        }

        /// <summary>
        /// Ending the wizard only pops the current page. Both committee commands use it after a
        /// successful status update.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedStatuses.NavigationService.PopAsync();
        }

        /// <summary>
        /// Replaces the base step advance. Each step does its saving or loading first and then
        /// calls base.MoveToNext, which is skipped whenever a save fails.
        /// </summary>
        public override ICommand MoveToNext
        {
            get
            {
                return new Command(async () =>
                {
                    switch (CurrentIndex)
                    {
                        case 0:
                            {
                                // Editable answers must be saved successfully before the template
                                // is built. The save also fills SelectedAnsweresIDs, which
                                // LoadFilesTemplate needs.
                                if (QuestionsEnabled)
                                {
                                    if (await SaveQuestionsAnswers())
                                    {
                                        await LoadFilesTemplate();
                                        base.MoveToNext.Execute(null);
                                    }
                                }
                                else
                                {
                                    // On the read-only path the existing answers are collected
                                    // first, then the stored user files are fetched. The template
                                    // is loaded only when FillFiles found no files.
                                    await LoadAlreadyAnsweredQuestionsAnswers();
                                    await FillFiles();
                                    // The step advances even when neither files nor a template
                                    // were found.
                                    if (!HasFiles)
                                    {
                                        await LoadFilesTemplate();

                                    }
                                    base.MoveToNext.Execute(null);
                                }

                            }
                            break;

                        case 1:
                            // With no fixing mode and both question flags off, the attachments
                            // step is view-only, so it advances without saving.
                            if (!_isFixingRejectedFiles && !QuestionsEnabled && !ChangeAnswersEnabled)
                            {
                                base.MoveToNext.Execute(null);
                                return;
                            }
                            // A visible template means a first submission through
                            // SaveFilesFromTemplate. Otherwise the user's existing files are
                            // re-saved through SaveReturnedFiles.
                            if (TemplateVisible)
                            {
                                if (await SaveFilesFromTemplate())
                                {
                                    base.MoveToNext.Execute(null);
                                }
                            }
                            else
                            {
                                if (await SaveReturnedFiles())
                                {
                                    base.MoveToNext.Execute(null);
                                }
                            }
                            break;
                    }
                });
            }
        }
    }
}
