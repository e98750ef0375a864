// Stand-in for FFImageLoading.Transformations' circle and rounded-corner transformations (shapes only recorded).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation { }

    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
    }
}
