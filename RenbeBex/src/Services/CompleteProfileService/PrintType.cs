/*
 * A print-type option with an ID string, name, order number and selection flag. It has no JSON
 * attributes, so Newtonsoft.Json's defaults apply: property names become keys and null strings are
 * written as null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class PrintType
    {
        public string PrintingTypeId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// OrderNo and IsSelected are non-nullable, so they default to 0 and false when absent and
        /// are always written.
        /// </summary>
        public int OrderNo { get; set; }
        public bool IsSelected { get; set; }
    }
}
