namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

/// <summary>
/// A thermocouple's table as a sensor type file gives it (at most 500 points): every point's
/// temperature and voltage, whether the point was given, and every second point from index 1 on;
/// with the header's sensor type, accuracies, temperature range and smallest span, the number of
/// points and the reference cold-junction pairs.
/// </summary>
public class TcSpec
{
    public const int MaxPoints = 500;

    public string SensorType { get; set; }

    public double BaseAccuracy { get; set; }

    public double Accuracy { get; set; }

    public double MinTemperature { get; set; }

    public double MaxTemperature { get; set; }

    public double MinSpan { get; set; }

    public int Length { get; set; }

    public Tuple<int, int>[] RcjTable { get; set; }

    public int[] T_Temp { get; } = new int[MaxPoints];

    public int[] T_Volt { get; } = new int[MaxPoints];

    public bool[] Ok { get; } = new bool[MaxPoints];

    public int[] Temp { get; } = new int[MaxPoints];

    public int[] Volt { get; } = new int[MaxPoints];
}
