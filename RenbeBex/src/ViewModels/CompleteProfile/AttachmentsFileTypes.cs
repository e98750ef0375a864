/*
 * Certificate and photo codes AFT01 to AFT06; the same strings name different kinds in the
 * TamayuzService class of this name.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    public static class AttachmentsFileTypes
    {
        public const string ParticipationCertificate = "AFT01";
        public const string PassingCertificate = "AFT02";
        public const string ExpressivePhoto = "AFT03";
        public const string AuthenticationCertificate = "AFT04";
        public const string GraduationCertificate = "AFT05";
        public const string ExperienceCertificate = "AFT06";
    }
}
