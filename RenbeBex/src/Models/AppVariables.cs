/*
 * A key-value record: a numeric ID plus a string key and its string value.
 */
using RenbeBex.Common;

namespace RenbeBex.Models
{
    public class AppVariables
    {
        public int ID { get; set; }
        public string VariableKey { get; set; }
        public string VariableValue { get; set; }
    }
}
