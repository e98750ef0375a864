/*
 * A plain data holder for one feature of a service: its ids, visibility flag, name, and Arabic and
 * English texts. It has no behaviour of its own.
 */
using RenbeBex.Common;
using Newtonsoft.Json;

namespace RenbeBex.Models
{
    public class ServicesFeature
    {
        public int Id { get; set; }
        public int ServiceId { get; set; }
        public string FeatureText { get; set; }
        /// <summary>
        /// The member names are used as they stand, and with Newtonsoft.Json's default mapping each
        /// one reads the JSON key of the same name.
        /// </summary>
        public bool FreatureVisible { get; set; }
        public string FeatureName { get; set; }
        public string FeatureTextEn { get; set; }

    }
}
