using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Lets through the frames of one CAN identifier.
/// </summary>
public class CanMessageIdFilter : IFilter<CanFrame>
{
    private readonly uint _id;

    public CanMessageIdFilter(uint id)
    {
        _id = id;
    }

    public bool Evaluate(CanFrame value) => value.Id == _id;
}
