/*
 * Builds a connected ModBus sensor from the first supplied description. ConnectFlexSensor opens
 * the ModBus application layer and wraps a data item accessor in an observing decorator, adding a
 * recovery decorator when supported. It then adjusts the description for one device whose firmware
 * lacks damping, creates the variables, and wires a change observer into the decorator. Finally it
 * builds, checks and registers the sensor. The firmware check edits the description before any
 * variables are derived from it.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
 
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Import.IoLink.DataItem;
 

namespace Ralrarex.Common.Flex.Devices.ModBus
{
    public class ModBusSensorFactory : FlexSensorFactoryBase
    {
        private const int PbmxDeviceId = 55659;
        private const int ParameterNotSupportedValue = 65535;
        private const byte DampingValueRegister = 69;

        public ModBusSensorFactory(INameService nameService, IFlexFactorySelector flexFactorySelector) : base(nameService, flexFactorySelector)
        {
        }

        public override FlexProtocolType ProtocolType => FlexProtocolType.ModBus;

        public override async Task<IFlexSensor> ConnectFlexSensor(IReadOnlyCollection<FlexDescription> flexDescriptions, IFlexApi flexApi, Func<Task> doPowerCycle, CancellationToken cancellationToken)
        {
            // Only the first description is used; an empty collection fails before any connection
            // is opened.
            if (flexDescriptions.None())
            {
                throw new ArgumentException("No FlexDeviceDescription provided");
            }

            var flexDescription = flexDescriptions.First();
        
            IModBusApplicationLayer applicationLayer = await flexApi.ConnectModBusDevice(flexDescription.DeviceDescription);
            // The observer decorator is kept in its own variable because the change observer is
            // built from the variables' items and can only be attached after the variables exist.
            var accessorCommandObserverDecorator = new FlexAccessorCommandObserverDecorator(new DataItemAccessor(applicationLayer, flexDescription.DeviceDescription.DeviceId));
            IFlexAccessor accessor = AddRecoveryDecoratorIfSupported(accessorCommandObserverDecorator, flexApi);
 
            CheckAndHandleOldFirmware(flexDescription, applicationLayer);

            List<ISensorVariable> variables = CreateSensorVariables(flexDescription, accessor);

            var notifyingVariableChangeObserver = new NotifyingVariableChangeObserver(variables.Select(x => x.Item));
            accessorCommandObserverDecorator.AddObserver(notifyingVariableChangeObserver);

            var deviceInfo = GetDeviceInfo(flexDescription.DeviceDescription, variables);

            var sensor = new ModBusSensor(applicationLayer, flexDescription, deviceInfo, variables, doPowerCycle, notifyingVariableChangeObserver);
            sensor.CheckIfCorrectSensorConnected();
            _nameService.RegisterDeviceNameProvider(new FlexSensorNameProvider(sensor));
            return sensor;
        }

        private static void CheckAndHandleOldFirmware(FlexDescription flexDescription, IModBusApplicationLayer applicationLayer)
        {
            // Only devices with this id are probed; every other device keeps its description as
            // given.
            if (flexDescription.DeviceDescription.DeviceId != PbmxDeviceId)
            {
                return;
            }

            var damping = applicationLayer.ReadHoldingRegister(DampingValueRegister);

            // Reads the register bytes as an unsigned integer of matching width in machine byte
            // order. Any other length gives 0, which never equals ParameterNotSupportedValue. For
            // example, the two bytes FF FF give 65535 in either byte order.
            ulong dampingValue = damping.Length switch
            {
                1 => damping[0],
                2 => BitConverter.ToUInt16(damping, 0),
                4 => BitConverter.ToUInt32(damping, 0),
                8 => BitConverter.ToUInt64(damping, 0),
                _ => 0
            };

            if (dampingValue != ParameterNotSupportedValue)
            {
                return;
            }

            //firmware does not support damping => set access to unsupported
            var dampingTimeVariable = flexDescription.DeviceDescription.Variables.First(variable => variable.Name.Equals("DampingTimeMS"));
            dampingTimeVariable.Access = Access.Unsupported;
        }
    }
}
