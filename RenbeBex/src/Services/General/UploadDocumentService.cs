/*
 * Lets the user pick a file with the Xamarin.Essentials picker, reads it fully into a
 * CustomFileData, and uploads byte arrays to the SharePoint proxy's document upload endpoint.
 * PickFile handles selection and uses GetFileName to rename overlong file names.
 * UploadFileAndGetUrl gives the stored file a unique name, runs UploadFile through
 * ServiceCaller.CallServiceFunction and checks the reply with SharedCommands.CheckApiResponse.
 * FileTypes separately turns FileType flags into Android MIME types or iOS type identifiers. The
 * service keeps no fields, so any instance behaves the same.
 */
using RenbeBex.MarkupExtension;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Helpers;
using Flurl;
using Flurl.Http;
using System.Net.Http;
using Xamarin.Forms;
using System.Linq;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
namespace RenbeBex.Services.General
{
    public class UploadDocumentService
    {
        #region Public Methods

        /// <summary>
        /// Returns null on iOS 10.x devices, after showing an alert, and when the picker is
        /// cancelled; otherwise it returns a filled CustomFileData. Pdf limits the picker to PDFs,
        /// MP4 limits it to videos, and every other FileType opens it unfiltered.
        /// </summary>
        public async Task<CustomFileData> PickFile(FileType type)
        {

			 if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.VersionString.StartsWith("10."))
			{
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(" You can't attach a file from this device, upgrade the operating system or use another device".Translate());
                return null;
            }
            FileResult result;
            if (type == FileType.Pdf)
            {
                result = await FilePicker.PickAsync(new PickOptions()
                {
                    FileTypes = FilePickerFileType.Pdf,
                });
            }
            else if (type == FileType.MP4)
            {
                result = await FilePicker.PickAsync(new PickOptions
                {
                    FileTypes = FilePickerFileType.Videos,
                });
            }
            else
            {
                result = await FilePicker.PickAsync(null);
            }

            if (result == null)
                return null; //No file selected
            // The whole file is copied into memory, so DataArray and Length reflect the full byte
            // count; the three half-second delays add about 1.5 seconds to each completed pick.
            var stream = await result.OpenReadAsync();
            await Task.Delay(500);
            MemoryStream ms = new MemoryStream();
            await stream.CopyToAsync(ms);
            await Task.Delay(500);
            var fileData = new CustomFileData
            {
                DataArray = ms.ToArray(),
                FilePath = result.FullPath,
                FileName = result.FileName,
                Length = ms.Length
            };
            await Task.Delay(500);

            // Names longer than 80 characters are replaced by a new GUID plus an extension guessed
            // by GetFileName. For example, a 90-character name ending in .pdf becomes a
            // 36-character GUID followed by .pdf, 40 characters in all.
            if ((fileData.FileName != null) && (fileData.FileName.Length > 80))
            {
                fileData.FileName = Guid.NewGuid().ToString() + GetFileName(fileData.FileName);
            }
            return fileData;

        }

        /// <summary>
        /// Guesses the extension by searching the lowercased text, not by checking its end, so the
        /// order of the checks matters. .docx is tested before .doc because every .docx name also
        /// contains .doc, and "a.pdf.png" yields .pdf. Null or empty input gives an empty string,
        /// and text matching none of the checks falls back to .jpg.
        /// </summary>
        private string GetFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";

            }
            if (path.ToLower().Contains(".pdf"))
            {
                return ".pdf";
            }
            if (path.ToLower().Contains(".jpg"))
            {
                return ".jpg";
            }
            if (path.ToLower().Contains(".jpeg"))
            {
                return ".jpeg";
            }
            if (path.ToLower().Contains(".png"))
            {
                return ".png";
            }
            if (path.ToLower().Contains(".docx"))
            {
                return ".docx";
            }
            if (path.ToLower().Contains(".doc"))
            {
                return ".doc";
            }
            return ".jpg";
        }

        /// <summary>
        /// On Android it first waits half a second. The stored name gets a GUID in N format between
        /// the base name and the extension, e.g. photo.png becomes photo_ followed by 32 hex digits
        /// and .png, so two uploads of the same file get different names.
        /// </summary>
        public async Task<(bool, string)> UploadFileAndGetUrl(string fileName, byte[] fileContent, string siteCollection, string documentLibrary, string webUrl)
        {
            if (Device.RuntimePlatform == "Android")
            {
                await Task.Delay(500);
            }
            var resultTuble = await ServiceCaller.CallServiceFunction(async () =>
            {
                // A fresh instance runs the upload inside the delegate; UploadFile uses no
                // instance state, so this behaves the same as calling it on the current instance.
                var _service = new UploadDocumentService();
                var extension = Path.GetExtension(fileName);
                var filenamewithoutextention = Path.GetFileNameWithoutExtension(fileName);
                var logoImageName = string.Format("{0}_{1:N}{2}", filenamewithoutextention, Guid.NewGuid(), extension);
                var uploadImageResult = await _service.UploadFile(logoImageName, fileContent, siteCollection, documentLibrary, webUrl);
                // OPP00 is the code of a done upload; otherwise the translated "couldn't be uploaded"
                // message is shown. Only a passing check returns true; otherwise the result is (false,
                // null).
                if (await SharedCommands.CheckApiResponse<JToken>(uploadImageResult, "OPP00", errorMessage: "Image couldn’t be uploaded".Translate(), showErrorMessage: true, serviceDisplayName: "Upload file".Translate()))
                {
                    return (true, uploadImageResult);
                }
                return (false, null);
            });
            return (resultTuble.Item1, (string)resultTuble.Item2);
        }

        /// <summary>
        /// Only the file bytes go in the JSON body; the web URL, site collection, library and file
        /// name are query values. No exception is caught here, so failures propagate to the caller,
        /// such as the ServiceCaller wrapper in UploadFileAndGetUrl.
        /// </summary>
        public async Task<ApiResult> UploadFile(string fileName, byte[] fileContent, string siteCollection, string documentLibrary, string webUrl)
        {
           return await "https://sapi.portal.example".AppendPathSegment("/SharepointAPIProxy/api/Documents/UploadDocument")
                .SetQueryParam("WebUrl", webUrl)
                .SetQueryParam("SiteCollection", siteCollection)
                .SetQueryParam("documentLibrary", documentLibrary)
                .SetQueryParam("fileName", fileName)
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(fileContent).ReceiveJson<ApiResult>();
		}


		/// <summary>
		/// Writes the bytes as a decimal list, e.g. {1, 2, 3} becomes "[1,2,3 ]" with a space
		/// before the closing bracket. The last byte is appended outside the loop so no comma
		/// trails it, which means an empty array throws when that index is read.
		/// </summary>
		private string ByteContent(byte[] file)
        {
            var s = new StringBuilder(file.Length);
            s.Append('[');
            for (var i = 0; i < file.Length - 1; i++)
            {
                s.Append(file[i]);
                s.Append(',');
            }
            s.Append(file[file.Length - 1].ToString());
            s.Append(" ]");
            return s.ToString();
        }

        public string[] FileTypes(FileType types)
        {

            if (types == FileType.All)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    return new[] { "*/*" };
                }
                else
                {
                    return new[] { "public.item", "public.data", "public.content", "public.image" };

                }

            }
            var fileTypes = new System.Collections.Generic.List<string>();
            foreach (var t in types.GetFlags())
            {
                if (Device.RuntimePlatform == Device.Android)
                {

                    switch (t)
                    {
                        case FileType.Image:
                            fileTypes.Add("image/*");
                            break;
                        case FileType.Document:
                            fileTypes.Add("text/plain");
                            fileTypes.Add("text/html");
                            break;
                        case FileType.Pdf:
                            fileTypes.Add("application/pdf");
                            break;
                        case FileType.Word:
                            fileTypes.Add("application/vnd.openxmlformats-officedocument.wordprocessingml.document");
                            break;
                        case FileType.Compressed:
                            fileTypes.Add("application/zip");
                            fileTypes.Add("application/x-rar-compressed");
                            break;
                        default:
                            break;
                    }

                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    switch (t)
                    {
                        case FileType.Image:
                            fileTypes.Add("public.image");
                            break;
                        case FileType.Document:
                            fileTypes.Add("public.text");
                            fileTypes.Add("com.apple.iwork.pages.pages");
                            break;
                        case FileType.Pdf:
                            fileTypes.Add("com.adobe.pdf");
                            break;
                        case FileType.Word:
                            fileTypes.Add("com.microsoft.word.docx");
                            fileTypes.Add("com.microsoft.word.doc");
                            break;
                        case FileType.Compressed:
                            fileTypes.Add("public.archive"); break;
                        default:
                            break;
                    }

                }

            }
            return fileTypes.ToArray();

        }
        #endregion
    }
}
