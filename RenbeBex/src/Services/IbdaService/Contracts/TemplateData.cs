/*
 * Path and name of a template file, with EnglishFilePath left untyped as object.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class TemplateData
    {
        public string FilePath { get; set; }
        public object EnglishFilePath { get; set; }
        public string FileName { get; set; }
        public bool IsSend { get; set; }
    }
}
