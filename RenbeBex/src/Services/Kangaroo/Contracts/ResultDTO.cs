/*
 * Carries an exam result read from JSON and adds computed values for Xamarin.Forms binding.
 * EncryptedUserId is JsonIgnore, so deserializing never fills it, and callers must set it before
 * reading the certificate links. MedalImage maps MedalType to an image name. OpenImageUrlCommand
 * passes CuttingLimitsImageURL to SharedCommands.OpenUriCommand.
 */
using RenbeBex.Helpers;
using Newtonsoft.Json;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    public class ResultDTO
    {
        [JsonProperty("Grade", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Grade { get; set; }

        [JsonProperty("GradeFrom", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GradeFrom { get; set; }

        [JsonProperty("MedalType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultDTOMedalType? MedalType { get; set; }

        [JsonProperty("MedalDescription", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MedalDescription { get; set; }

        [JsonProperty("CuttingLimitsImageURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CuttingLimitsImageURL { get; set; }

        [JsonProperty("CertificateParticipationURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateParticipationURL { get; set; }

        /// <summary>
        /// String concatenation treats null as empty, so a null URL yields only "?userId=…" and a
        /// null EncryptedUserId leaves the parameter empty.
        /// </summary>
        [JsonIgnore]
        public string CertificateParticipationUrlDisplay => CertificateParticipationURL + $"?userId={EncryptedUserId}";

        [JsonIgnore]
        public string EncryptedUserId { get; set; }

        [JsonProperty("CertificateOfAppreciationURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateOfAppreciationURL { get; set; }

        [JsonIgnore]
        public string CertificateOfAppreciationUrlDisplay => CertificateOfAppreciationURL + $"?userId={EncryptedUserId}";

        /// <summary>
        /// GradeText has no JsonIgnore, so serializing writes it too. Grade 45 and GradeFrom 50
        /// give "45/50", and if both are null the result is "/".
        /// </summary>
        public string GradeText => $"{Grade}/{GradeFrom}";


        /// <summary>
        /// IsMedalExist is false for null and for NoMedal, and true for any other value.
        /// </summary>
        public bool IsMedalExist => MedalType != null && MedalType != ResultDTOMedalType.NoMedal;

        [JsonIgnore]
        public ImageSource MedalImage
        {
            get
            {
                // Anything other than Gold, Silver or Bronze, including null, falls through to
                // "no_medal"; each string converts implicitly to an ImageSource.
                if (MedalType != null && MedalType == ResultDTOMedalType.Gold)
                    return "gold_medal";
                else if (MedalType != null && MedalType == ResultDTOMedalType.Silver)
                    return "silver_medal";
                else if (MedalType != null && MedalType == ResultDTOMedalType.Bronze)
                    return "bronze_medal";
                else
                    return "no_medal";
            }
        }

        [JsonIgnore]
        public ICommand OpenImageUrlCommand => new Command(() => SharedCommands.OpenUriCommand.Execute(CuttingLimitsImageURL));
    }
}
