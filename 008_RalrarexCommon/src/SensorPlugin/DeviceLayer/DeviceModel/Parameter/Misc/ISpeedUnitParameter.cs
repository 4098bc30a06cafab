using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface ISpeedUnitParameter : IStateParameter
    {
        /// <summary>
        /// Unit matching the current state.
        /// </summary>
        Unit ActualUnit { get; }
}
}
