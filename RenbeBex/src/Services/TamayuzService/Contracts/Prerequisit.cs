/*
 * Describes one prerequisite as exchanged in JSON through Newtonsoft attributes. Each mapped
 * property is skipped when it is null on writing, and a JSON null is skipped on reading, which
 * leaves the property's current value in place. Three JsonIgnore properties turn the loaded data
 * into display text and colour: InputTitle maps ValueType.Id to a translated label, IsRequiredText
 * joins a translated requirement wording with that label, and IsRequiredColor picks a colour from
 * IsRequired. Because these derived properties read ValueType and IsRequired, those two must be
 * filled before a view reads them.
 */
using Newtonsoft.Json;
using RenbeBex.MarkupExtension;
using System;
using Xamarin.Forms;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class Prerequisit : Models.NotifyPropertyChange
    {
        [JsonProperty("Phase", NullValueHandling = NullValueHandling.Ignore)]
        public Contracts.Phase Phase { get; set; }

        [JsonProperty("Title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        /// <summary>
        /// Nullable: the derived display properties compare it with == true, so null counts the
        /// same as false, that is, non-compulsory.
        /// </summary>
        [JsonProperty("IsRequired", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRequired { get; set; }

        /// <summary>
        /// Its Id selects the InputTitle label, so this must be non-null before InputTitle or
        /// IsRequiredText is read.
        /// </summary>
        [JsonProperty("ValueType", NullValueHandling = NullValueHandling.Ignore)]
        public Services.CommonContracts.LookupValue ValueType { get; set; }

        [JsonProperty("ExamType", NullValueHandling = NullValueHandling.Ignore)]
        public Services.CommonContracts.LookupValue ExamType { get; set; }

        [JsonProperty("HasDescription", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasDescription { get; set; }

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("IsActivated", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActivated { get; set; }

        [JsonProperty("IsEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }

        [JsonProperty("ISCanUpdate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanUpdate { get; set; }

        [JsonProperty("SystemPeriodID", NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("IsCurrent", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrent { get; set; }


        /// <summary>
        /// Unlike the other value-typed properties here, this int is not nullable, so it is always
        /// written, and a missing or null JSON value leaves it at 0.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }


        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }


        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }


        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }


        [JsonProperty("ModifiedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [JsonProperty("Modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }


        /// <summary>
        /// No space is added before the bracket: with IsRequired true and a DateTime value type,
        /// the result is the translation of "Compulsory requirement" followed by "(", the
        /// translation of "Date" and ")".
        /// </summary>
        [JsonIgnore]
        public string IsRequiredText => (IsRequired == true ? TranslateExtension.Translate("Compulsory requirement") : TranslateExtension.Translate("Non-compulsory requirement")) + "(" + InputTitle + ")";
        /// <summary>
        /// OrangeRed only when IsRequired is true; false and null both give Green.
        /// </summary>
        [JsonIgnore]
        public Color IsRequiredColor => IsRequired == true ? Color.OrangeRed : Color.Green;

        [JsonIgnore]
        public string InputTitle
        { 
            get 
            {
                // The Id is cast straight to PrerequisitesValuesType, and any Id that does not
                // equal one of the five handled members falls to the translated "Not defined"
                // label.
                switch ((Contracts.PrerequisitesValuesType) ValueType.Id)
                {
                    case Contracts.PrerequisitesValuesType.DateTime:
                        return TranslateExtension.Translate("Date");
                    case Contracts.PrerequisitesValuesType.Digital:
                        return TranslateExtension.Translate("Value - numeric");
                    case Contracts.PrerequisitesValuesType.Text:
                        return TranslateExtension.Translate("Value-script");
                    case Contracts.PrerequisitesValuesType.Attachments:
                        return TranslateExtension.Translate("Attachments");
                    case Contracts.PrerequisitesValuesType.Exams:
                        return TranslateExtension.Translate("Test Score");
                    default:
                        return TranslateExtension.Translate("Not defined");
                }
            }
        }
    }
    
}
