using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

/// <summary>
/// Hooks called in order OnInitializing, OnDownloaded, OnFinished during one batch write; each
/// returns a task, so the sensor model can await it before moving to the next phase.
/// </summary>
public interface IBatchWriteProcessHooks
{
    /// <summary>
    /// Called right after the sensor model sets its status message to "initializing",
    /// in preparation for a batch update.
    /// </summary>
    Task OnInitializing();

    /// <summary>
    /// Called right after the sensor model has downloaded all device parameters.
    /// </summary>
    Task OnDownloaded();

    /// <summary>
    /// Called right after the sensor model has finished the write process.
    /// </summary>
    Task OnFinished();
}
