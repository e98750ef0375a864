/*
 * A follow-up file entry read from JSON and bound to the UI. Its FileTypeCode, FilePath,
 * IsProcessed and IsGeneral values feed computed flags that decide whether a file may be uploaded,
 * deleted, downloaded or viewed, and they also pick a status color and icon. Entries of type FFT04
 * are yes/no questions whose answer arrives as text in FilePath, and that text becomes the
 * YesNoAnswer flag after deserialization. The computed properties raise no change notifications,
 * so they show new values only when a binding reads them again.
 */
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Xamarin.Forms;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class FollowUpFileBase : NotifyPropertyChange
    {
        [JsonProperty("AllowProcessed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? AllowProcessed { get; set; } = default;


        [JsonIgnore]
        public bool AllowDeleteFile
        {
            get
            {
                // General entries never allow deletion, whatever their type or path.
                if (IsGeneral) return false;

                // Only FFT02 and FFT03 entries that have a path can be deleted, and only until
                // they are processed. For example, FFT03 with a path and IsProcessed false gives
                // true.
                if ((FileTypeCode == "FFT02" || FileTypeCode == "FFT03") && !string.IsNullOrEmpty(FilePath)) return !IsProcessed;
                else return false;
            }
        }

        [JsonIgnore]
        public bool AllowUploadFile
        {
            get
            {
                // Upload mirrors delete for the same two types: it is allowed only while no path
                // is set and the entry is unprocessed. Unlike delete, it does not check IsGeneral.
                if (FileTypeCode == "FFT02" || FileTypeCode == "FFT03")
                    return string.IsNullOrEmpty(FilePath) && !IsProcessed;
                else return false;
            }
        }

        [JsonProperty("FileInstructions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FileInstructions { get; set; } = default;

        [JsonProperty("FileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FileName { get; set; } = default;

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; } = default;

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; } = default;

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; } = default;

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; } = default;

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; } = default;

        [JsonProperty("FileID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int FileID { get; set; } = default;

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; } = default;

        [JsonProperty("FilePath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FilePath { get; set; } = default;

        [JsonProperty("FileTypeCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FileTypeCode { get; set; } = default;

        [JsonProperty("IsProcessed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsProcessed { get; set; } = default;


        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                // The three colors are rebuilt from hex on every read.
                var completed = Color.FromHex("#4cd964");
                var pending = Color.FromHex("#ffcc00");
                var many = Color.FromHex("#757575");

                // Being processed outranks the type code, so a processed entry always gets the
                // completed color.
                if (IsProcessed) return completed;

                // FFT02, FFT03 and FFT04 show pending only when FilePath is non-empty and passes
                // Validator.IsFilled, and otherwise fall through to the grey default. FFT01 is
                // pending whenever it is unprocessed. Any other code, null included, gets the
                // default.
                switch (FileTypeCode)
                {
                    case "FFT02":
                    case "FFT04":
                    case "FFT03":
                        if (!string.IsNullOrEmpty(FilePath) && Validator.IsFilled(FilePath))
                        {
                            return pending;
                        }
                        break;

                    case "FFT01":

                        return pending;
                }

                return many;
            }
        }

        /// <summary>
        /// A null Modified shows today's date instead, formatted with the current culture's short
        /// date pattern.
        /// </summary>
        [JsonIgnore]
        public string LastModifiedMsg => "Last updated " + (Modified ?? DateTime.Today).ToShortDateString();

        [JsonIgnore]
        public ImageSource IsProcessedImage
        {
            get
            {
                if (IsProcessed)
                    return SvgResourceImageExtension.GetValue("green_check");
                else
                    return SvgResourceImageExtension.GetValue("red_check");
            }
        }

        [JsonIgnore]
        public bool AllowDownloadFile
        {
            get
            {
                // Download depends only on the type code, not on whether a path exists or whether
                // the entry is processed.
                return FileTypeCode == "FFT02" || FileTypeCode == "FFT01";
            }
        }

        [JsonIgnore]
        public bool AllowViewFile
        {
            get
            {
                // Viewing depends only on FilePath passing Validator.IsFilled, whatever the type.
                return Validator.IsFilled(FilePath);
            }
        }

        /// <summary>
        /// Not part of the JSON. The general-file subclass sets it in its constructor, which turns
        /// off deletion.
        /// </summary>
        [JsonIgnore]
        public bool IsGeneral { get; set; } = false;

        [JsonIgnore]
        public bool IsYesNoQuestion { get { return FileTypeCode == "FFT04"; } }

        [JsonIgnore]
        public bool CanEditYesNoQuestion
        {
            get
            {
                return IsYesNoQuestion && !IsProcessed;
            }
        }

        private bool _yesNoAnswer;

        [JsonIgnore]
        public bool YesNoAnswer
        {
            get => _yesNoAnswer;
            // Goes through SetProperty, so bound controls are notified. Nothing here writes the
            // answer back to FilePath.
            set => SetProperty(ref _yesNoAnswer, value);
        }

        /// <summary>
        /// Newtonsoft calls this after it fills the object, so FileTypeCode and FilePath are both
        /// set by then. Only the exact text "Yes" gives true, so "yes" or a null path gives false.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if (IsYesNoQuestion)
            {
                YesNoAnswer = FilePath == "Yes";
            }
        }
    }
}
