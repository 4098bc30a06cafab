/*
 * One SDO read that returns its bytes asynchronously and exposes its CAN frames as samples.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

public interface ISdoReadOperation
{
    IEnumerable<Sample<CanFrame>> CanFrames { get; }
    Task<byte[]> Execute();
}
