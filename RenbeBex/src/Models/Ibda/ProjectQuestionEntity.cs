/*
 * Describe a question and its possible answers; each answer carries its question's id and whether
 * it is selected.
 */
using System.Collections.Generic;

namespace RenbeBex.Models.Ibda
{
   public class ProjectQuestionEntity
    {
        public int QuestionID { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        public string QuestionType { get; set; }
        public bool IsSingleSelected { get; set; }
        public List<ProjectAnswerEntity> QuestionAnswers { get; set; }

    }
    public class ProjectAnswerEntity
    {
        public int AnswerID { get; set; }
        public int QuestionID { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// IsNothing is an int, not a bool, and QuestionAnswerID may be null.
        /// </summary>
        public int IsNothing { get; set; }
        public bool IsSelected { get; set; }
        public int? QuestionAnswerID { get; set; }
    }
}
