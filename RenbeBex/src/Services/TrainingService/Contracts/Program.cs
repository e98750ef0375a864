/*
 * Program record exchanged as JSON, holding its names, period, track, audit fields, approval
 * settings, license agreement link and file, and its courses as nested ProgramCourse items. Every
 * property uses the same JsonProperty settings: the key must be present in incoming JSON but may
 * be null, and null values are left out when writing and skipped when reading. All value-type
 * properties are nullable, so any of them can be left null and then omitted from outgoing JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class Program
    {
        /// <summary>
        /// المعرف
        /// </summary>
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("MainProgramID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? MainProgramID { get; set; }

        [JsonProperty("MainProgramName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string MainProgramName { get; set; }

        [JsonProperty("ProgramName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ProgramName { get; set; }
        
        /// <summary>
        /// SystemPeriod is read from and written to a nested JSON object under this key.
        /// </summary>
        [JsonProperty("SystemPeriod", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public SystemPeriod SystemPeriod { get; set; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

        [JsonProperty("ModifiedUserFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedUserFullName { get; set; }

        /// <summary>
        /// Each item carries its own Course object; a null collection is left out when writing,
        /// while an empty one is written as an empty array.
        /// </summary>
        [JsonProperty("ProgramCourse", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<ProgramCourse> ProgramCourse { get; set; }


        [JsonProperty("ProgramTrackID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramTrackID { get; set; }

        [JsonProperty("ProgramTrackName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ProgramTrackName { get; set; }


        [JsonProperty("IsVisible", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible { get; set; }



        /// <summary>
        /// Name and ProgramName are separate keys, as are ModifiedUserFullName and
        /// ModifiedByUserFullName, and nothing here copies one into the other.
        /// </summary>
        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("ModifiedByUserFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByUserFullName { get; set; }


        /// <summary>
        /// The agreement can arrive as a URL here or as raw bytes in EULAFileData; the two are
        /// independent and either may be null.
        /// </summary>
        [JsonProperty("EULAUrl", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EULAUrl { get; set; }



        /// <summary>
        /// Nullable: null, true and false are three different states, and null is left out when
        /// writing.
        /// </summary>
        [JsonProperty("IsApprovalRequired", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsApprovalRequired { get; set; }


        [JsonProperty("NotesForApproval", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string NotesForApproval { get; set; }

        /// <summary>
        /// Newtonsoft.Json writes a byte array as a base64 string and reads it back from one, so
        /// the text is about a third larger than the file: a 3 KB file becomes about 4 KB of JSON.
        /// </summary>
        [JsonProperty("EULAFileData", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public byte[] EULAFileData { get; set; }
    }
}
