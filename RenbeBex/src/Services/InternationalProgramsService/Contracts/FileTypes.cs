/*
 * Codes FFT01 to FFT04 tell whether a file is download-only, download-and-upload, upload-only or
 * absent.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public static class FileTypes
    {
        public const string DownloadOnly = "FFT01";
        public const string DownloadAndUpload = "FFT02";
        public const string UploadOnly = "FFT03";
        public const string WithoutFile = "FFT04";
    }
}
