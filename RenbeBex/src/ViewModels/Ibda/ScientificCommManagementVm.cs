/*
 * Shows a project's answered questions and its attachments in a two-step wizard for the shared
 * Ibda user. InitializeDataAsync resets the visibility flags and fetches the project by id into
 * ProjectEntity. It then runs LoadQuestions and LoadFiles, which both read
 * ProjectEntity.ProjectID, so ProjectEntity must be set first. FilesReturnVisible turns on only
 * for projects waiting on scientific committee approval. BackToSearchCommand steps back through
 * the wizard or leaves the page from the first step, and EndOfWizard also pops the page.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Ibda.CompleteProject;
using Newtonsoft.Json;
using Plugin.InputKit.Shared.Platforms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Ibda
{
    public class ScientificCommManagementVm : NavigableVm
    {
        bool _uploadAllFiles;
        bool _uploadChangedFilesOnly;
        bool _questionsEnabled;
        bool _filesReturnVisible;
        bool _canEdit;

        List<UserProjectFile> _projectFiles;
        List<ProjectQuestionEntity> _projectQuestions;
        readonly CompleteProjectsClient completeProjectClient = new CompleteProjectsClient();

        /// <summary>
        /// The flags have private setters, so only this class changes them, and each change goes
        /// through SetProperty notification.
        /// </summary>
        public bool UploadAllFiles
        {
            get { return _uploadAllFiles; }
            private set { SetProperty(ref _uploadAllFiles, value); }
        }
        public bool UploadChangedFilesOnly
        {
            get { return _uploadChangedFilesOnly; }
            private set { SetProperty(ref _uploadChangedFilesOnly, value); }
        }

        public bool QuestionsEnabled
        {
            get { return _questionsEnabled; }
            private set { SetProperty(ref _questionsEnabled, value); }
        }

        public bool FilesReturnVisible
        {
            get { return _filesReturnVisible; }
            private set { SetProperty(ref _filesReturnVisible, value); }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            private set { SetProperty(ref _canEdit, value); }
        }

        public override string Title => "الموافقة على بيانات المشروع";

        public ProjectEntity ProjectEntity { get; set; }
        public List<ProjectQuestionEntity> ProjectQuestions
        {
            get { return _projectQuestions; }
            private set { SetProperty(ref _projectQuestions, value); }
        }
        public List<UserProjectFile> ProjectFiles
        {
            get { return _projectFiles; }
            private set { SetProperty(ref _projectFiles, value); }
        }

        /// <summary>
        /// This initializer reads the shared user when the object is built. InitializeDataAsync
        /// reads it again, so a user set later is still picked up.
        /// </summary>
        User _student = SharedStatuses.Ibda.IbdaUser;
        public User Student
        {
            get { return _student; }
            set { SetProperty(ref _student, value); }
        }
        public ScientificCommManagementVm()
        {


        }
        /// <summary>
        /// A new array is built on each read. Its two steps appear in the same order as the two
        /// StepIndicatorTitles.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new[]
                {
                    new WizardViewNavigationStatus(typeof(_ProjectQuestions),true),
                     new WizardViewNavigationStatus(typeof(_ProjectAttachments),true,null),
                };
            }
        }
        public async Task InitializeDataAsync(int projectId)
        {
            Student = SharedStatuses.Ibda.IbdaUser;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    // The flags are reset before the fetch, so a lookup that is not found leaves
                    // all of them off.
                    UploadAllFiles = false;
                    UploadChangedFilesOnly = false;
                    QuestionsEnabled = false;
                    FilesReturnVisible = false;

                    var serviceResult = await completeProjectClient.GetProjectDataAsync(projectId);
                    if (serviceResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        // ResultObject's text is parsed as a list of projects, and only its first
                        // entry is kept.
                        ProjectEntity = JsonConvert.DeserializeObject<List<ProjectEntity>>(serviceResult.ResultObject.ToString()).FirstOrDefault();
                        var projectStatus = (ProjectStatuses)ProjectEntity.ProjectStatusID;

                        // Questions load before files, and each is awaited. Both depend on the
                        // ProjectEntity assigned just above.
                        await LoadQuestions();

                        await LoadFiles();
                        // The status comes from casting ProjectStatusID to ProjectStatuses.
                        if (projectStatus == ProjectStatuses.PendingApprovalOfScientificCommittee)
                        {
                            FilesReturnVisible = true;
                        }
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            });
        }


        public async Task LoadFiles()
        {
            // If the result is anything other than Founded, ProjectFiles keeps its previous value.
            var serviceResult = await completeProjectClient.GetUserProjectFileAsync(ProjectEntity.ProjectID);
            if (serviceResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                // This local has the same name as the property and hides it, which is why `this.`
                // is needed when the list is assigned at the end.
                var ProjectFiles = JsonConvert.DeserializeObject<List<UserProjectFile>>(serviceResult.ResultObject.ToString());
                foreach (var UserProject in ProjectFiles)
                {
                    UserProject.UploadFileVisible = false;
                    // Each file hides its upload control and shows its return control only when
                    // StatusCode equals "AST01".
                    UserProject.ReturnFileVisible = UserProject.StatusCode == "AST01";
                }
                // The list is assigned once, after every file has been adjusted, so bound views
                // get a single notification with the finished list.
                this.ProjectFiles = ProjectFiles;
            }
        }

        public async Task LoadQuestions()
        {
            var serviceResult = await completeProjectClient.GetProjecQuestiontDataAsync(ProjectEntity.ProjectID);
            if (serviceResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                var projectQuestions = JsonConvert.DeserializeObject<List<ProjectQuestionEntity>>(serviceResult.ResultObject.ToString());
                if (projectQuestions.Any())
                {
                    // Keeps only questions that have at least one selected answer, so 5 questions
                    // with 3 answered leave 3. An empty result from the service leaves
                    // ProjectQuestions unchanged.
                    ProjectQuestions = projectQuestions.Where(a => a.QuestionAnswers.Any(b => b.IsSelected)).ToList();
                }
            }
        }

        public override string[] StepIndicatorTitles => new[] { "الأسئلة", "المرفقات" };

        /// <summary>
        /// At step 0 this leaves the page. Otherwise it decrements CurrentIndex first and moves to
        /// that step, so from 1 it goes to 0.
        /// </summary>
        public ICommand BackToSearchCommand =>
            new AsyncCommand(async () =>
            {
                if (CurrentIndex == 0)
                    await NavigationService.PopAsync();
                else
                {
                    CurrentIndex--;
                    await MoveToPreviousViewAction(CurrentIndex);
                }
            });

        protected override async Task EndOfWizard() => await NavigationService.PopAsync();
    }
}
