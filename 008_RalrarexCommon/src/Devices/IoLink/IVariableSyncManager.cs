/*
 * Registers and deregisters sensors and hands out a sensor's sync engine.
 */
namespace Ralrarex.Common.Devices.IoLink;

public interface IVariableSyncManager
{
    void RegisterSensor(ISensor ioLinkSensor);
    void DeregisterSensor(ISensor ioLinkSensor);
        
    IVariableSyncEngine GetSyncEngine(ISensor ioLinkSensor);
}
