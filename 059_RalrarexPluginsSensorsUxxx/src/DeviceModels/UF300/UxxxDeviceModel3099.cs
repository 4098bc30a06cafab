/*
 * Sealed UF300 device model whose own code is the CreateModelAdditions override, which returns
 * seven UF300 additions. Its two constructors differ only in whether an ISensor is passed on to
 * UF300DeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300
{
    public sealed class UxxxDeviceModel3099 : UF300DeviceModelBase
    {
        /// <summary>
        /// Internal overload with no ISensor; it only forwards the three services to the base
        /// constructor.
        /// </summary>
        internal UxxxDeviceModel3099( //
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : //
            base(
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }


        public UxxxDeviceModel3099( //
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


        /// <summary>
        /// The returned list holds the same seven additions as UxxxDeviceModel3095 and
        /// UxxxDeviceModel3097, in the same order, with OutputUnit.Current for analog output and
        /// SonicCone for beam range.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Because a new array with new instances is built each time, calling this twice gives
            // two independent sets of additions.
            return new IDeviceModelAddition[]
            {
                // Distance
                new UF300DistanceAddition(),
                new UF300AnalogOutputAddition(UF300AnalogOutputAddition.OutputUnit.Current),

                // Quality
                new UF300QualityAddition(),

                // Beam Range
                new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),

                // Digital Input
                new UF300DigitalInputAddition(),

                // Others
                new UF300TeachModeAddition(),
                new UF300Ssc4SwitchModeAddition(),
            };
        }
    }
}
