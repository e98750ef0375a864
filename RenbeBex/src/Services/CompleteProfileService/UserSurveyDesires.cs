/*
 * Holds a user's survey desire entry, read and written as JSON. It carries two ID fields, the
 * survey name, the user ID, the creation time and two collections of question info.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserSurveyDesires
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserSurveyDesiresID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int UserSurveyDesiresID { get; set; }

        [JsonProperty("SurveyDesireID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SurveyDesireID { get; set; }

        [JsonProperty("SurveyName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SurveyName { get; set; }

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        /// <summary>
        /// Both collections share the element type UserSurveyDesireQuestionInfo but map separate
        /// JSON keys, so each fills only from its own key. A missing key leaves the property null.
        /// When the key is present, Newtonsoft.Json fills the ICollection with a List.
        /// </summary>
        [JsonProperty("UserSurveyDesireQuestionInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserSurveyDesireQuestionInfo> UserSurveyDesireQuestionInfo { get; set; }


        [JsonProperty("SurveyDesireQuestions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserSurveyDesireQuestionInfo> SurveyDesireQuestions { get; set; }

    }
}
