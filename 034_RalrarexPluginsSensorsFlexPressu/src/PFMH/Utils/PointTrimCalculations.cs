namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public class PointTrimCalculations
{
    /// <summary>
    ///     Calculation of 2point trim performs shifting, rotation and scaling measured values, which need to be calculated.
    ///     Measured values can be shifted by offset, rotated by gain and scaled by gain parameters.
    /// </summary>
    /// <param name="pressure1">P1</param>
    /// <param name="pressure2">P2</param>
    /// <param name="desire1">PD1</param>
    /// <param name="desire2">PD2</param>
    /// <param name="offset">O</param>
    /// <param name="gain">G</param>
    public static void Calculate2PointTrim(double pressure1, double pressure2, double desire1, double desire2,
        out double offset, out double gain)
    {
        // Both pairs have to differ, or the gain would divide by zero or come out as zero.
        if (Math.Abs(pressure2 - pressure1) < 0.0001)
        {
            throw new Exception("The two pressure readings must be different for a 2-point trim.");
        }

        if (Math.Abs(desire2 - desire1) < 0.0001)
        {
            throw new Exception("The two desired pressure values must be different for a 2-point trim.\"");
        }

        // Swaps whole pairs so that pressure1 is the lower reading, keeping each desired value
        // with its own reading.
        if (pressure1 > pressure2)
        {
            (desire1, pressure1, desire2, pressure2) = (desire2, pressure2, desire1, pressure1);
        }

        // Line through both points, for example readings (1, 3) and desired (2, 6) give gain 2 and
        // offset 0.
        gain = (desire2 - desire1) / (pressure2 - pressure1);
        offset = desire1 - pressure1 * gain;
    }

    /// <summary>
    ///     Calculation of 1point trim performs shift
    /// </summary>
    /// <param name="desire">PD1 or PD2</param>
    /// <param name="pressure">P1 or P2</param>
    /// <param name="gain">The parameter gain is used when updating a sensors measured value with a 1 point trim.</param>
    /// <returns>The parameter offset is used when updating sensors measured value with a 1-point trim.</returns>
    public static double Calculate1PointTrim(double desire, double pressure, double gain)
    {
        // Keeps the current gain and only shifts the line, for example desired 5, reading 2 and
        // gain 2 give offset 1.
        return desire - pressure * gain;
    }
}
