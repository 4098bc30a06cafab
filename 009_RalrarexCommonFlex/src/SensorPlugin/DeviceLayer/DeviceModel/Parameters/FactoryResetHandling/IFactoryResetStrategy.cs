/*
 * Contract for an awaitable factory reset that receives a StringProgress reporter and the basic
 * reset command to carry out.
 */
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;

public interface IFactoryResetStrategy
{
    Task PerformFactoryReset(
        StringProgress progress,
        IBasicResetCommand resetCommand
    );
}
