/*
 * UR12 device model that returns only three additions: TeachFlagSp12, TemperatureSettings, and a
 * LevelAddition built with 0 and 35000. It also extends AttachParameters. After the base version
 * runs, it attaches a DigitalInputModeParameter with its AlwaysLow and AlwaysHigh states crossed
 * over, and a BeamRangeDistanceParameter with its States enum. The constructors only forward to
 * UxxxExceptUF300DeviceModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UR12
{
    public sealed class UxxxDeviceModel3044 : UxxxExceptUF300DeviceModelBase
    {
        internal UxxxDeviceModel3044( //
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : //
            base(
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }


        public UxxxDeviceModel3044( //
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : //
            base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }


        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Unlike the other UR12 models here, this model lists no DistanceAddition,
            // QualityAddition, SonicConeAddition or LED additions, and LevelAddition takes its two
            // numbers directly.
            return new IDeviceModelAddition[]
            {
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                new LevelAddition(
                    0,
                    35000),
            };
        }


        protected override void AttachParameters()
        {
            // Running the base version first keeps whatever the base attaches. Leaving this call
            // out would drop those parameters for this model, since the override replaces the base
            // method.
            base.AttachParameters();

            // Each DeviceState pairs the long value of one state with the opposite enum member:
            // AlwaysLow's value goes with AlwaysHigh, and AlwaysHigh's value with AlwaysLow. The
            // two entries therefore swap the pair in both directions, and the cast supplies each
            // value as a long.
            AttachParameter<DigitalInputModeParameter>()
                .WithOverwritingStates(new List<DeviceState>
                {
                    new(
                        (long)DigitalInputModeParameter.States.AlwaysLow,
                        DigitalInputModeParameter.States.AlwaysHigh),
                    new(
                        (long)DigitalInputModeParameter.States.AlwaysHigh,
                        DigitalInputModeParameter.States.AlwaysLow),
                });

            // Here the whole BeamRangeDistanceParameter.States enum is given through WithStates
            // instead of a list of overwriting pairs.
            AttachParameter<BeamRangeDistanceParameter>()
                .WithStates<BeamRangeDistanceParameter.States>();
        }
    }
}
