/*
 * Provides a ready-made ServicesFeature that carries only a feature name.
 */
using RenbeBex.Common;

namespace RenbeBex.Models
{
    public class FeatureEnum
    {
        /// <summary>
        /// The `=&gt;` returns a new ServicesFeature on every read, with only FeatureName set and
        /// every other member left at its default.
        /// </summary>
        public static ServicesFeature GradeAnnouncement => new ServicesFeature { FeatureName = "GradeAnnouncement" };
    }
}
