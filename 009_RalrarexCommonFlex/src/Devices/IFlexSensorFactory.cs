/*
 * Has each factory name one protocol type and build a sensor from candidate descriptions over a
 * given API, with a power-cycle callback and a cancellation token.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexSensorFactory
    {
        FlexProtocolType ProtocolType { get; }
        
        Task<IFlexSensor> ConnectFlexSensor(IReadOnlyCollection<FlexDescription> deviceDescription, IFlexApi flexApi,
            Func<Task> doPowerCycle, CancellationToken cancellationToken);
    }
}
