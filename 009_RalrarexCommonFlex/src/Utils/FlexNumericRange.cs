/*
 * Mutable min/max pair of doubles; nothing enforces that Min is not greater than Max.
 */
namespace Ralrarex.Common.Flex.Utils;

public class FlexNumericRange(double minValue, double maxValue)
{
    public double Min { get; set; } = minValue;

    public double Max { get; set; } = maxValue;
}
