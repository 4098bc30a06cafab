/*
 * Attaches temperature, operating-time, process-value and boot-cycle parameters to the
 * conductivity device model, mapping several of them onto shared variable ids that are told apart
 * by sub-index. Every temperature parameter takes its unit from
 * TemperatureUnitDescriptorParameter. The variable-id constants are protected so derived additions
 * can reuse them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public class ConditionMonitoringAddition : ConductivityDeviceModelAdditionBase
    {
        protected const string VariableIdDeviceTemperature = "V_Device_Temperature";
        protected const string VariableIdProcessTemperature = "V_Process_Temperature";
        protected const string VariableIdOperationTime = "V_Operation_Time";

        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<DeviceTemperatureParameter>()
                .WithVariableId(VariableIdDeviceTemperature)
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            // The resettable minimum and maximum share the device-temperature variable id with the
            // current device temperature and differ from each other only by sub-indices 4 and 5.
            DeviceModel.AttachParameter<TemperatureResettableMinParameter>()
                .WithVariableId(VariableIdDeviceTemperature)
                .WithSubIndex(4)
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<TemperatureResettableMaxParameter>()
                .WithVariableId(VariableIdDeviceTemperature)
                .WithSubIndex(5)
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();

            // Both operation-time parameters use the same variable id and set no sub-index here.
            DeviceModel.AttachParameter<OperationTimePowerUpParameter>().WithVariableId(VariableIdOperationTime);
            DeviceModel.AttachParameter<OperationTimeLifeTimeParameter>().WithVariableId(VariableIdOperationTime);

            DeviceModel.AttachParameter<ProcessTemperatureParameter>()
                .WithVariableId(VariableIdProcessTemperature)
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            // Process minimum and maximum get no variable id here; unlike the current process
            // temperature, only their unit source is set.
            DeviceModel.AttachParameter<ProcessMinTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<ProcessMaxTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();

            DeviceModel.AttachParameter<ProcessValueConductivityParameter>();

            // Boot cycles are read from "V_Power_Cycles" at sub-index 2.
            DeviceModel.AttachParameter<BootCyclesLifeTimeParameter>().WithVariableId("V_Power_Cycles").WithSubIndex(2);
        }
    }
}
