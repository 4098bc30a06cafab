/*
 * One SDO write run asynchronously, exposing its CAN frames as samples.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

public interface ISdoWriteOperation
{
    IEnumerable<Sample<CanFrame>> CanFrames { get; }
    Task Execute();
}
