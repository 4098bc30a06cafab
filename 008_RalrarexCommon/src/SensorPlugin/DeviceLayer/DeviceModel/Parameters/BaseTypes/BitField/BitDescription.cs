namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;

/// <summary>
/// The text shown for one bit of a bit-field parameter.
/// </summary>
public class BitDescription
{
    public BitDescription(int bitIndex, string description)
    {
        BitIndex = bitIndex;
        Description = description;
    }

    public int BitIndex { get; }

    public string Description { get; }
}
