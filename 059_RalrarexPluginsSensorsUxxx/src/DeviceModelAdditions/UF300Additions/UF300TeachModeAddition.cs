using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The local teach mode of the UF300 models: point or window teach, or, for the models with a
    /// two-point teach, normal operation or local teach (as QTeachAddition for the other
    /// two-point teach models).
    /// </summary>
    public class UF300TeachModeAddition : DeviceModelAdditionBase
    {
        private readonly bool _isLocalTeach;

        public UF300TeachModeAddition(bool isLocalTeach = false)
        {
            _isLocalTeach = isLocalTeach;
        }

        public override void AttachParameters()
        {
            AttachParameter<LocalTeachModeParameter>()
                .WithOverwritingStates(_isLocalTeach
                    ? new List<DeviceState>
                    {
                        new DeviceState(0, LocalTeachModeParameter.States.NormalOperation),
                        new DeviceState(1, LocalTeachModeParameter.States.LocalTeach)
                    }
                    : new List<DeviceState>
                    {
                        new DeviceState(0, LocalTeachModeParameter.States.Point),
                        new DeviceState(1, LocalTeachModeParameter.States.Window)
                    });
        }
    }
}
