/*
 * Registers the static teach set point 1 command on the device model when AttachCommands runs. The
 * command gets the title passed to the constructor and declares the teach state parameter as a
 * parameter it depends on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions
{
    public class StaticTeachSetPoint1Addition : DeviceModelAdditionBase
    {
        /// <summary>
        /// Title supplied at construction and applied unchanged to the attached command.
        /// </summary>
        private readonly string _commandTitle;

        public StaticTeachSetPoint1Addition(string commandTitle)
        {
            _commandTitle = commandTitle;
        }

        public override void AttachCommands()
        {
            DeviceModel
                .AttachCommand<StaticTeachSetPoint1Command>()
                .WithTitle(_commandTitle)
                .WithDependentParameter<TeachStateParameter>();
        }
    }
}
