/*
 * Lets the user act on one follow-up file through bindable commands: upload a replacement, delete
 * it, download its template, open the stored file, or save a yes/no answer. The page holds a
 * single FollowupFile, which is either a general file or a link-program student file, and each
 * command switches on that runtime type to choose the matching client call. Upload, delete and
 * yes/no save run inside ServiceCaller.CallServiceFunction, update FollowupFile's CreatedBy and/or
 * FilePath, then check the API result. The page is popped only when that check passes.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Acr.UserDialogs;
using static RenbeBex.Helpers.SharedCommands;
using static RenbeBex.UserControls.FilePicker;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using static RenbeBex.MarkupExtension.ExtensionMethods;
using System.IO;

namespace RenbeBex.Views.InternationalPrograms.Followups.NewDesign
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewEditFollowupItemPage : ContentPage
    {
        /// <summary>
        /// The file is assigned before InitializeComponent, so it is already set when the XAML is
        /// loaded.
        /// </summary>
        public _NewEditFollowupItemPage(FollowUpFileBase followupFile)
        {
            this.FollowupFile = followupFile;
            this.InitializeComponent();
        }
        readonly FollowUpFilesClient _followupsClient = new FollowUpFilesClient();
        readonly UploadDocumentService _uploadDocumentService = new UploadDocumentService();
        private FollowUpFileBase _followupFile;

        public FollowUpFileBase FollowupFile
        {
            get { return _followupFile; }
            set
            {
                // Assigning the same reference raises no PropertyChanged.
                if (value == _followupFile)
                    return;
                _followupFile = value;
                OnPropertyChanged(nameof(FollowupFile));
            }
        }

        /// <summary>
        /// Each read of this property builds a new AsyncCommand. The same is true of the other
        /// commands.
        /// </summary>
        public IAsyncCommand UploadFileCommand => new AsyncCommand(async () =>
        {
            UploadDocumentService uploadDocumentService = new UploadDocumentService();

            var pickedFile = await uploadDocumentService.PickFile(FileType.All);
            // Stops here when the picked file fails ValidateSelectedFileDefault.
            if (!await ValidateSelectedFileDefault(pickedFile))
                return;

            // Extension of the template (a stage file's ProgramFilePath, a general file's
            // GeneralFilePath), lowercased. It is null when the file has no template.
            var st = Path.GetExtension((FollowupFile as LinkProgramStudentFollowupFile)?.ProgramFilePath ?? (FollowupFile as GeneralFollowupFile)?.GeneralFilePath)?.ToLower();
            // Compares lowercased names, so a template "/x/form.docx" gives ".docx", and a picked
            // "Report.DOCX" matches. With no template extension, st is null and isSameFile is
            // false.
            var isSameFile = st != null && (pickedFile.FilePath.ToLower().EndsWith(st)
                                            || pickedFile.FileName.ToLower().EndsWith(st));
            // Only files with type code FFT02 need a matching extension. For those, a file with no
            // template is always rejected.
            if (FollowupFile.FileTypeCode == "FFT02" && !isSameFile)
            {
                await Task.Delay(400);
                await UserDialogs.Instance.NewAlertAsync("You must upload a file of the same type as the downloaded one.");
                return;
            }

            // The upload must succeed before anything is inserted. uploadedPath becomes the
            // record's FilePath.
            var (succeeded, uploadedPath) = await uploadDocumentService.UploadFileAndGetUrl(
                pickedFile.FileName, pickedFile.DataArray, "/EvvalixPrograms/InternationalPrograms/2015/",
                "FollowUpFiles", "https://services.portal.example");

            // Disposed right after the upload, before the success check, so it is released whether
            // or not the upload worked.
            pickedFile.Dispose();

            if (!succeeded)
                return;

            await Services.ServiceCaller.CallServiceFunction(async () =>
            {
                FollowupFile.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
                FollowupFile.FilePath = uploadedPath;
                ApiResult response = null;
                // A FollowupFile of neither subtype leaves response null, and that null is still
                // passed to CheckApiResponse.
                switch (FollowupFile)
                {
                    case GeneralFollowupFile generalFollowupFile:
                        response = await _followupsClient.InsertGeneralFollowupFilesAsync(generalFollowupFile);
                        break;
                    case LinkProgramStudentFollowupFile studentFollowupFile:
                        response = await _followupsClient.InsertLinkProgramStudentFollowupFilesAsync(studentFollowupFile);
                        break;
                }


                // The pipe-separated codes are handed to CheckApiResponse. The success alert and
                // the pop happen only when it returns true.
                if (await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync("File uploaded successfully.", null, TranslateExtension.Translate("OK"));

                    await SharedStatuses.NavigationService.PopAsync();
                }

                // CallServiceFunction wraps a function that returns a value. The 0 carries no
                // meaning here.
                return 0;
            });
        });
        public IAsyncCommand DeleteFileCommand => new AsyncCommand(async () =>
        {
            await Services.ServiceCaller.CallServiceFunction(async () =>
            {
                // FilePath is cleared locally before the delete request is sent.
                FollowupFile.FilePath = null;
                // A missing ID is sent as 0.
                var response = await _followupsClient.DeleteLinkProgramStudentFollowupFilesAsync(FollowupFile.ID.GetValueOrDefault(), SharedStatuses.Ibda.IbdaUser.ID);
                if (await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync("File deleted successfully.", null, TranslateExtension.Translate("OK"));

                    await SharedStatuses.NavigationService.PopAsync();
                }

                return 0;
            });
        });
        public IAsyncCommand DownloadFileCommand => new AsyncCommand(async () =>
        {
            try
            {

                await Services.ServiceCaller.CallServiceFunction(async () =>
                {
                    var fileUrl = string.Empty;
                    switch (FollowupFile)
                    {
                        case GeneralFollowupFile generalFollowupFile:
                            // A general file's path is used as is, with no leading character
                            // removed.
                            fileUrl = generalFollowupFile.GeneralFilePath;
                            break;
                        case LinkProgramStudentFollowupFile studentFollowupFile:
                            // Drops the first character so the path can be appended to the base
                            // URL, which already ends in "/". For example, "/a/b.docx" becomes
                            // "a/b.docx". A missing path, or one of length 0 or 1, leaves fileUrl
                            // empty, which is reported as a file that can't be downloaded.
                            if(studentFollowupFile.ProgramFilePath?.Length>1)
                                fileUrl = studentFollowupFile.ProgramFilePath.Substring(1);
                            break;
                    }
                    if (string.IsNullOrEmpty(fileUrl))
                    {
                        await UserDialogs.Instance.NewAlertAsync("Can't download file.", null, TranslateExtension.Translate("OK"));
                        return 0;
                    }
                    // Disposing the response releases the HTTP content once the file is saved or
                    // the failure is reported.
                    using (var response = await SharedStatuses.HttpClient.GetAsync(new Uri("https://services.portal.example/" + fileUrl)))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            // The saved file keeps the extension of the downloaded path, so
                            // "a/b.docx" is saved with ".docx" before OpenFileAction opens it.
                            var filePath = await SaveFile(await response.Content.ReadAsByteArrayAsync(), Path.GetExtension(fileUrl));
                            await OpenFileAction(filePath);

                        }
                        else
                            await UserDialogs.Instance.NewAlertAsync("Can't download file.", null, TranslateExtension.Translate("OK"));
                    }
                    return 0;
                });
            }
            catch(Exception ex)
            {
                // The exception is logged and then rethrown, so it still leaves the command.
                Console.WriteLine(ex);
                throw;
            }
        });

        public ICommand ViewFileCommand => new AsyncCommand(async () =>
        {
            // Opens the stored FilePath in the device's default handler rather than downloading
            // it.
            await Launcher.OpenAsync(new Uri(Path.Combine("https://services.portal.example" + FollowupFile.FilePath)));
        });

        public ICommand SaveYesNoSelectionCommand => new AsyncCommand(async () =>
        {
            await Services.ServiceCaller.CallServiceFunction(async () =>
            {
                FollowupFile.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
                // The answer is stored as the text "Yes" or "No" in FilePath, so true becomes
                // "Yes". It is then inserted the same way an uploaded file is.
                FollowupFile.FilePath = FollowupFile.YesNoAnswer ? "Yes" : "No";
               

                ApiResult response = null;
                switch (FollowupFile)
                {
                    case GeneralFollowupFile generalFollowupFile:
                        response = await _followupsClient.InsertGeneralFollowupFilesAsync(generalFollowupFile);
                        break;
                    case LinkProgramStudentFollowupFile studentFollowupFile:
                        response = await _followupsClient.InsertLinkProgramStudentFollowupFilesAsync(studentFollowupFile);
                        break;
                }


                if (await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync("Saved successfully.", null, TranslateExtension.Translate("OK"));

                    await SharedStatuses.NavigationService.PopAsync();
                }

                return 0;
            });
        });
    }
}
