/*
 * Holds a related question and its answer, with every date carried as a preformatted string.
 */
using System;
namespace RenbeBex.Services.ShawerService.Contracts
{
    public class RelatedConsultation
    {

        public System.Int32? FAQID { get; set; }

        public string Question { get; set; }

        public string Answer { get; set; }

        public string QuestionDate { get; set; }

        public string LastUpdateDate { get; set; }

        public string ExpirationDate { get; set; }
    }
}
