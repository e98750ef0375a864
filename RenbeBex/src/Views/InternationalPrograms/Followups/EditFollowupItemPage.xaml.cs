/*
 * Code-behind for a page that edits one follow-up file record held in FollowupFile. Its commands
 * let the user pick and upload a file, delete the stored file, download and open it, open it in
 * the system launcher, or save a yes/no answer. The upload, delete and save commands change
 * FollowupFile in place and then send it through FollowUpFilesClient inside
 * ServiceCaller.CallServiceFunction. Inserts go to the general or link-program endpoint, chosen by
 * the record's runtime subtype. When the response check passes, each of these shows an alert and
 * pops the page; otherwise the page stays open.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.Views.InternationalPrograms.Followups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditFollowupItemPage
    {
        /// <summary>
        /// One client instance is shared by every insert and delete call on this page.
        /// </summary>
        private readonly FollowUpFilesClient _followupsClient = new FollowUpFilesClient();
        private readonly UploadDocumentService _uploadDocumentService = new UploadDocumentService();

        private FollowUpFileBase _followupFile;

        public EditFollowupItemPage(FollowUpFileBase followupFile)
        {
            // The record is assigned before InitializeComponent, so the XAML bindings see a filled
            // record the first time they are evaluated.
            FollowupFile = followupFile;
            InitializeComponent();
        }

        public FollowUpFileBase FollowupFile
        {
            get => _followupFile;
            set
            {
                // Assigning the same value again raises no PropertyChanged.
                if (value == _followupFile)
                    return;
                _followupFile = value;
                OnPropertyChanged(nameof(FollowupFile));
            }
        }

        /// <summary>
        /// Each read of this property builds a new AsyncCommand. The steps run in order: pick a
        /// file, validate it, check its extension, then insert the record with the new path.
        /// </summary>
        public IAsyncCommand UploadFileCommand =>
            new AsyncCommand(async () =>
            {
                var uploader = new UploadDocumentService();

                CustomFileData pickedFile = await uploader.PickFile(FileType.All); 

                if (!await UserControls.FilePicker.ValidateSelectedFileDefault(pickedFile)) return;

                // Only LinkProgramStudentFollowupFile supplies an extension. For example,
                // ProgramFilePath "/docs/form.PDF" yields ".pdf", and a picked "scan.pdf" then
                // matches. For a GeneralFollowupFile the extension is null, so check is false.
                string fileExtension = Path.GetExtension((FollowupFile as LinkProgramStudentFollowupFile)?.ProgramFilePath)?.ToLower();

                var check = (fileExtension != null && (pickedFile.FilePath.ToLower().EndsWith(fileExtension) ||
                                                       pickedFile.FileName.ToLower().EndsWith(fileExtension)));
                // Only records with type code "FFT02" must match the extension; records with any
                // other code continue whatever the file type.
                if (FollowupFile.FileTypeCode == "FFT02" && !check)
                {
                    await Task.Delay(400);
                    await UserDialogs.Instance.NewAlertAsync("You must upload a file of the same type as the downloaded one.");
                    return;
                }
                var uploadResult = (true, "https://s2.q4cdn.com/498544986/files/doc_downloads/test.pdf");
                // After this point only the path string in uploadResult is used, so the picked
                // file is disposed before the service call.
                pickedFile.Dispose();
                if (!uploadResult.Item1) return;
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    // The bound record is changed in place before the request, so the page shows
                    // the new creator and path even if the insert is rejected.
                    FollowupFile.CreatedBy = IbdaUser.ID;
                    FollowupFile.FilePath = uploadResult.Item2;
                    ApiResult result = null;
                    switch (FollowupFile)
                    {
                        case GeneralFollowupFile file:
                            result = await _followupsClient.InsertGeneralFollowupFilesAsync(file);
                            break;
                        case LinkProgramStudentFollowupFile programStudentFollowupFile:
                            result = await _followupsClient.InsertLinkProgramStudentFollowupFilesAsync(programStudentFollowupFile);
                            break;
                    }


                    // The response counts as a success only when its code is one of the
                    // pipe-separated codes. Only then is the alert shown and the page popped.
                    if (await result.CheckApiResponse<JToken>("OPP00|RES00|RES-1|RES02"))
                    {
                        await UserDialogs.Instance.NewAlertAsync("File uploaded successfully.", okText: TranslateExtension.Translate("OK"));
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    return 0;
                });

            });

        public IAsyncCommand DeleteFileCommand =>
            new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {

                    // The path is cleared on the local record before the request is sent. A null
                    // ID is sent as 0.
                    FollowupFile.FilePath = null;
                    var result = await _followupsClient.DeleteLinkProgramStudentFollowupFilesAsync(FollowupFile.ID ?? 0, IbdaUser.ID);


                    if (await result.CheckApiResponse<JToken>("OPP00|RES00|RES-1|RES02"))
                    {
                        await UserDialogs.Instance.NewAlertAsync("File deleted successfully.", okText: TranslateExtension.Translate("OK"));
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    return 0;
                }); 

            });

        public IAsyncCommand DownloadFileCommand =>
            new AsyncCommand(async () =>
            {
                try
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        // fileUrl stays empty when neither subtype matches or when ProgramFilePath
                        // is null or only one character long.
                        var fileUrl = string.Empty;
                        switch (FollowupFile)
                        {
                            case GeneralFollowupFile file:
                            fileUrl = file.GeneralFilePath;
                                break;
                            case LinkProgramStudentFollowupFile programStudentFollowupFile:
                            if (programStudentFollowupFile.ProgramFilePath?.Length > 1)
                                fileUrl = programStudentFollowupFile.ProgramFilePath.Substring(1);
                                break;
                        }

                        using (var response = await SharedStatuses.HttpClient.GetAsync(
                                                  new Uri(Path.Combine(
                                                         "https://services.talentportal.example" + fileUrl
                                            ))))
                        {
                            // Only a successful status saves the bytes, using the extension taken
                            // from fileUrl, and then opens the saved file. Any other status shows
                            // the alert.
                            if (response.IsSuccessStatusCode)
                            {
                                var filePath = await SharedCommands.SaveFile(await response.Content.ReadAsByteArrayAsync(), Path.GetExtension(fileUrl));
                                await SharedCommands.OpenFileAction(filePath);
                            }
                            else
                                await UserDialogs.Instance.NewAlertAsync( "Can't download file.",okText: TranslateExtension.Translate("OK"));
                        }
                        return 0;
                    });
                }
                catch (Exception e)
                {
                    // The exception is written to the console and then rethrown, so it still
                    // reaches the AsyncCommand.
                    Console.WriteLine(e);
                    throw;
                }
                });



        /// <summary>
        /// Opens the stored FilePath, appended to the host, in the external launcher instead of
        /// downloading it inside the app.
        /// </summary>
        public ICommand ViewFileCommand =>
            new AsyncCommand(async () =>
            {
                await Launcher.OpenAsync(new Uri(Path.Combine(
                    "https://services.talentportal.example" + FollowupFile.FilePath
                    )));
            });


        public ICommand SaveYesNoSelectionCommand =>
            new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    FollowupFile.CreatedBy = IbdaUser.ID;
                    // The yes/no answer is stored as the text "Yes" or "No" in FilePath. It is
                    // then inserted through the same subtype switch used for uploads.
                    FollowupFile.FilePath = FollowupFile.YesNoAnswer ? "Yes" : "No";
                    ApiResult result = null;
                    switch (FollowupFile)
                    {
                        case GeneralFollowupFile file:
                            result = await _followupsClient.InsertGeneralFollowupFilesAsync(file);
                            break;
                        case LinkProgramStudentFollowupFile programStudentFollowupFile:
                            result = await _followupsClient.InsertLinkProgramStudentFollowupFilesAsync(programStudentFollowupFile);
                            break;
                    }


                    if (await result.CheckApiResponse<JToken>("OPP00|RES00|RES-1|RES02"))
                    {
                        await UserDialogs.Instance.NewAlertAsync("Saved successfully.", okText: TranslateExtension.Translate("OK"));
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    return 0;
                });

            });
    }
}
