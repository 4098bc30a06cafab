/*
 * Holds a linear gradient and offset read from process-data info.
 */
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.MetaData
{
    public class Scaling
    {
        public Scaling(decimal gradient, decimal offset)
        {
            Gradient = gradient;
            Offset = offset;
        }

        public decimal Gradient { get; }
        public decimal Offset { get; }

        public static Scaling FromIoddType(ProcessDataInfoT info)
        {
            // Returns null when neither value is given, so callers must handle the no-scaling
            // case. A missing half defaults to identity; for example, a gradient of 0.5 alone
            // gives (0.5, 0).
            if (!info.gradientSpecified && !info.offsetSpecified)
            {
                return null;
            }

            var gradient = info.gradientSpecified ? info.gradient : 1.0m;
            var offset = info.offsetSpecified ? info.offset : 0.0m;
            return new Scaling(gradient, offset);
        }
    }
}
