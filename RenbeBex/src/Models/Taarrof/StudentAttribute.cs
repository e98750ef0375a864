/*
 * Pairs an attribute's text with its integer evaluation; holds no logic.
 */
namespace RenbeBex.Models.Taarrof
{
    public class StudentAttribute
    {
        public string AttributeText { get; set; }
        public int AttributeEvaluation { get; set; }
    }
}
