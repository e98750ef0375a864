using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using RenbeBex.Models;
using Newtonsoft.Json;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StudentCourseRequirements : NotifyPropertyChange
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("RegisterationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegisterationID { get; set; }

        private string _essayURL;
        private string _googleDocURL;

        [JsonProperty("EssayURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EssayURL
        {
            get { return _essayURL; }
            set { SetProperty(ref _essayURL, value); }
        }

        [JsonProperty("GoogleDocURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GoogleDocURL
        {
            get { return _googleDocURL; }
            set { SetProperty(ref _googleDocURL, value); }
        }

        [JsonProperty("ConsultantNotes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ConsultantNotes { get; set; }

        [JsonProperty("EmployeeNotes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeNotes { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [JsonProperty("EmployeeUserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User EmployeeUserId { get; set; }

        [JsonProperty("ConsultantUserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User ConsultantUserId { get; set; }

        [JsonProperty("EmployeeModifiedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EmployeeModifiedOn { get; set; }

        [JsonProperty("ConsultantModifiedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ConsultantModifiedOn { get; set; }

        private ObservableCollection<CourseRequirementAttachments> _attachments =
            new ObservableCollection<CourseRequirementAttachments>();

        [JsonProperty("Attachments", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<CourseRequirementAttachments> Attachments
        {
            get { return _attachments; }
            set { SetProperty(ref _attachments, value); }
        }
    }



}
