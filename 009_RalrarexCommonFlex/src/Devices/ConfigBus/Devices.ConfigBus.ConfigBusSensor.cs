/*
 * A flex sensor that also holds the ConfigBus application layer it was built with. Every other
 * constructor argument goes unchanged to the FlexSensor base, so callers can reach the ConfigBus
 * link directly from the sensor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ConfigBus
{
    public class ConfigBusSensor : FlexSensor
    {
        public ConfigBusSensor(IConfigBusApplicationLayer applicationLayer, FlexDescription flexDescription, DeviceInfo deviceInfo, List<ISensorVariable> variables, Func<Task> doPowerCycle, INotifyingVariableChangeObserver variableChangeObserver)
            : base(flexDescription, deviceInfo, variables, doPowerCycle, variableChangeObserver)
        {
            ApplicationLayer = applicationLayer;
        }

        /// <summary>
        /// This is read-only and set once in the constructor. It is not null-checked, so it is
        /// whatever the caller passed.
        /// </summary>
        public IConfigBusApplicationLayer ApplicationLayer { get; }
    }
}
