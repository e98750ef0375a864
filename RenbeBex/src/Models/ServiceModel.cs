/*
 * Plain data record of a service entry: id, name, opened and published flags, last update time and
 * two image strings.
 */
using System;

namespace RenbeBex.Models
{
    public class ServiceModel
    {
        public int Id { get; set; }
        public string ServiceName { get; set; }
        public bool IsOpenedBefore { get; set; }
        public bool IsPublished { get; set; }
        public DateTime LastUpdated { get; set; }
        public string ServiceLargeImage { get; set; }
        public string ServiceSmallImage { get; set; }
    }
}
