/*
 * Holds a request's id, status code, message and note, and derives two flags from them. The flags
 * carry no JSON attributes and are computed on every read. A missing Id deserializes to 0, since
 * it is not nullable.
 */
namespace RenbeBex.Services.Sofraa
{
    using System.Net.Http;
    using System.CodeDom.Compiler;
    using BelneTro.Generic;

    public class RequestDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("Id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Status")]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Message")]
        public string Message { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Note")]
        public string Note { get; set; }

        public bool IsRejected
        {
            get
            {
                // The result rests wholly on the IsEmpty extension from BelneTro.Generic; any Note
                // it does not call empty counts as rejected.
                if (Note.IsEmpty())
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsEditable
        {
            get
            {
                // The comparison is an exact, case-sensitive ordinal match, so a null or
                // differently cased Status yields false.
                if (Status == "ESC04")
                {
                    return true;
                }

                return false;
            }
        }
    }
}
