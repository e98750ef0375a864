/*
 * Represents one answer option of a survey question, mapped to JSON through Newtonsoft.Json. It
 * holds the question and answer IDs, the option text, and whether the option is selected.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserSurveyDesiresQuestionAnswers
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        /// <summary>
        /// The nullable link IDs are omitted from output when unset. The plain int IDs below are
        /// always written, as 0 if never set.
        /// </summary>
        [JsonProperty("UserSurveyDesiresQuestionAnswersID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UserSurveyDesiresQuestionAnswersID { get; set; }

        [JsonProperty("UserSurveyDesiresID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UserSurveyDesiresID { get; set; }

        [JsonProperty("SurveyDesireQuestionID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SurveyDesireQuestionID { get; set; }


        [JsonProperty("DesireQuestionID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DesireQuestionID { get; set; }

        [JsonProperty("DesireAnswerID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)] 
        public int? DesireAnswerID { get; set; }

        [JsonProperty("AnswerID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int AnswerID { get; set; }

        [JsonProperty("Option", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Option { get; set; }

        /// <summary>
        /// IsSelected reads as false when the key is missing or null, so an unselected option looks
        /// the same as one with no selection data.
        /// </summary>
        [JsonProperty("IsSelected", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsSelected { get; set; }

        [JsonProperty("SurveyDesireID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SurveyDesireID { get; set; }
    }
}
