/*
 * Builds a Scaling from process data info. It returns null when the info is null or when neither
 * gradient nor offset is given.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.Utils;

public static class IoddTypeExtensions
{
    public static Scaling CreateScaling(this ProcessDataInfoT? info)
    {
        if (info == null)
        {
            return null!;
        }

        if (!info.gradientSpecified && !info.offsetSpecified)
        {
            return null!;
        }

        // A missing value takes the neutral default. For example, an offset of 5 alone gives
        // gradient 1 and offset 5.
        decimal gradient = info.gradientSpecified ? info.gradient : 1.0M;
        decimal offset = info.offsetSpecified ? info.offset : 0.0M;

        return new Scaling(gradient, offset);
    }
}
