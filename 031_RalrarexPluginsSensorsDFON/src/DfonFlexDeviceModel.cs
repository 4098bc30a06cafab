/*
 * Exposes a DFON sensor's relay license as a feature that can be switched on and off. The
 * constructors only pass their dependencies to the base model. Each license method acts only when
 * the inherited `_sensor` is a `FlexComSensor` and reports with a bool whether it did.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Plugins.Sensors.DFON
{
    public class DfonFlexDeviceModel : DfonDeviceModelBase, IHaveLicensedFeature
    {
        /// <summary>
        /// This overload takes no sensor and no factory-reset strategy factory; the other arguments
        /// go to the base unchanged.
        /// </summary>
        public DfonFlexDeviceModel(
           IVariableSyncManager variableSyncManager,
           IDeviceCommandFactory deviceCommandFactory,
           IBuilderContainer builderContainer,
           IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) :
            base(variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
        {
        }

        /// <summary>
        /// This overload also passes the sensor and the factory-reset strategy factory to the base.
        /// </summary>
        public DfonFlexDeviceModel(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer,
            IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
            IFlexFactoryResetStrategyFactory factoryResetStrategyFactory) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory)
        {
        }

        public bool EnableLicense()
        {
            // The pattern test fails for null and for any other sensor type, so those cases skip
            // the call and return false.
            if (_sensor is FlexComSensor flexComSensor)
            {
                flexComSensor.ApplicationLayer.EnableRelayLicense();
                // True only means the call was made; nothing from the application layer is
                // checked.
                return true;
            }
            return false;
        }

        public bool DisableLicense()
        {
            // Same type check as `EnableLicense`, so both methods succeed or fail for the same
            // sensors.
            if (_sensor is FlexComSensor flexComSensor)
            {
                flexComSensor.ApplicationLayer.DisableRelayLicense();
                return true;
            }
            return false;
        }
    }
}
