/*
 * Survey data: GetSurveyQuestions returns QuestionDto items. UserAnswerDto carries a user's
 * answers to SurveySendAnswer, with one UserAnswerDetails per question holding the chosen answer
 * id and optional free text in Other.
 */
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.General.Surveys
{
    public class QuestionDto
    {
        public int Id { get; set; }
        public string String { get; set; }
    }


    public class UserAnswerDto
    {
        public Guid OperationRef { get; set; }
        public int UserId { get; set; }
        public int ServiceId { get; set; }
        public List<UserAnswerDetails> UserAnswerDetails { get; set; }
    }

    public class UserAnswerDetails
    {
        public int QuestionId { get; set; }
        public int AnswerId { get; set; }
        public string Other { get; set; }
    }
}
