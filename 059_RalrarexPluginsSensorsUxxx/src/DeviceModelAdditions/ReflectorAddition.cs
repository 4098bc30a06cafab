/*
 * Adds reflector-mode parameters and teach commands to the device model. AttachParameters
 * registers the reflector tolerance and the reflector position, plus a switch mode that names both
 * as dependents; the position takes its factor and unit from the injected DistanceAddition.
 * AttachCommands then registers teach, cancel and apply commands, each tied to the same two
 * reflector parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class ReflectorAddition : DeviceModelAdditionBase
    {
        /// <summary>
        /// Read only when AttachParameters runs, so the distance addition must already hold its
        /// final factor and unit by then.
        /// </summary>
        private readonly DistanceAddition _distanceAddition;

        public ReflectorAddition(DistanceAddition distanceAddition)
        {
            _distanceAddition = distanceAddition;
        }

        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<Ssc1ReflectorToleranceParameter>();

            // Only the position gets the distance factor and unit; the tolerance above is attached
            // without either.
            DeviceModel.AttachParameter<Ssc1ReflectorPositionParameter>()
                .WithFactor(_distanceAddition.DistanceScalingFactor)
                .WithUnit(_distanceAddition.DistanceUnit);

            DeviceModel.AttachParameter<Ssc1SwitchModeParameter>()
                .WithDependentParameter<Ssc1ReflectorToleranceParameter>()
                .WithDependentParameter<Ssc1ReflectorPositionParameter>();
        }

        public override void AttachCommands()
        {
            // All three commands name position and tolerance as dependents, so any further
            // parameter meant to be linked to teaching has to be added to all three chains.
            DeviceModel.AttachCommand<TeachReflectorPositionCommand>()
                .WithDependentParameter<Ssc1ReflectorPositionParameter>()
                .WithDependentParameter<Ssc1ReflectorToleranceParameter>();

            DeviceModel.AttachCommand<CancelTeachCommand>()
                .WithDependentParameter<Ssc1ReflectorPositionParameter>()
                .WithDependentParameter<Ssc1ReflectorToleranceParameter>();

            DeviceModel.AttachCommand<ApplyTeachCommand>()
                .WithDependentParameter<Ssc1ReflectorPositionParameter>()
                .WithDependentParameter<Ssc1ReflectorToleranceParameter>();
        }
    }
}
