/*
 * Carries one survey question within a user's survey record: its IDs, text, options type, and two
 * lists of answers of the same UserSurveyDesiresQuestionAnswers type. It is read from and written
 * to JSON with null values omitted.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace RenbeBex.Services.CompleteProfileService
{
    public class UserSurveyDesireQuestionInfo
    {
        [JsonProperty("SurveyDesireQuestionID", NullValueHandling = NullValueHandling.Ignore)]
        public int SurveyDesireQuestionID { get; set; }

        [JsonProperty("UserSurveyDesiresID", NullValueHandling = NullValueHandling.Ignore)]
        public int UserSurveyDesiresID { get; set; }

        [JsonProperty("QuestionID", NullValueHandling = NullValueHandling.Ignore)]
        public int QuestionID { get; set; }

        /// <summary>
        /// SurveyDesireID is the only nullable ID here. The other int IDs are always serialized,
        /// and they are read as 0 when missing.
        /// </summary>
        [JsonProperty("SurveyDesireID", NullValueHandling = NullValueHandling.Ignore)]
        public int? SurveyDesireID { get; set; }

        [JsonProperty("QuestionName", NullValueHandling = NullValueHandling.Ignore)]
        public string QuestionName { get; set; }

        [JsonProperty("OptionsTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int OptionsTypeID { get; set; }

        [JsonProperty("UserSurveyDesireAnswers", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserSurveyDesiresQuestionAnswers> UserSurveyDesireAnswers { get; set; }

        /// <summary>
        /// Both lists use the same element type under different keys, and either one is null rather
        /// than empty when its key is absent.
        /// </summary>
        [JsonProperty("DesireAnswers", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserSurveyDesiresQuestionAnswers> DesireAnswers { get; set; }
    }

}
