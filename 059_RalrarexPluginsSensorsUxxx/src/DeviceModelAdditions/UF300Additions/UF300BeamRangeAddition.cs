/*
 * Adds one beam range parameter to the device model, chosen by the type given to the constructor:
 * the sonic cone parameter for SonicCone, or the beam range distance with three overwritten states
 * for AmplificationReceiver. Any other type value attaches nothing. The alias fixes
 * SonicConeParameter to the Parameter.Misc type even though Implementations.Misc is also imported.
 */
using SonicConeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.SonicConeParameter;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    public class UF300BeamRangeAddition : DeviceModelAdditionBase
    {
        private readonly BeamRangeAdditionType _type;

        public UF300BeamRangeAddition(BeamRangeAdditionType type)
        {
            _type = type;
        }

        public override void AttachParameters()
        {
            // These are separate ifs, but _type holds a single value, so at most one branch runs.
            if (_type == BeamRangeAdditionType.SonicCone)
            {
                DeviceModel.AttachParameter<SonicConeParameter>();
            }

            if (_type == BeamRangeAdditionType.AmplificationReceiver)
            {
                DeviceModel.AttachParameter<BeamRangeDistanceParameter>()
                    .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0u, BeamRangeDistanceParameter.States.ShortDistance),
                        new DeviceState(1u, BeamRangeDistanceParameter.States.MediumDistance),
                        new DeviceState(2u, BeamRangeDistanceParameter.States.LongDistance)
                    });
            }
        }
    }
}
