using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;

namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    /// <summary>
    /// A Flex sensor reached over FlexCom; its application layer is open to raw parameter access.
    /// </summary>
    public class FlexComSensor : FlexSensor
    {
        public FlexComSensor(IFlexComApplicationLayer applicationLayer, FlexDescription flexDescription, DeviceInfo deviceInfo,
            List<ISensorVariable> variables, Func<Task> doPowerCycle, INotifyingVariableChangeObserver variableChangeObserver)
            : base(flexDescription, deviceInfo, variables, doPowerCycle, variableChangeObserver)
        {
            ApplicationLayer = applicationLayer;
        }

        public IFlexComApplicationLayer ApplicationLayer { get; }
    }
}
