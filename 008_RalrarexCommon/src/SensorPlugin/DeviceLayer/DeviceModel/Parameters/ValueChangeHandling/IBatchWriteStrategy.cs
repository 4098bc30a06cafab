using System.Threading.Tasks;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
/// <summary>
/// Used to write variables passed in one batch.
/// </summary>
/// <remarks>Used to distinguish writes of multiple variables of different ISensorParameters
/// to the device. This is for instance important to keep a specific writeorder of variables to keep device consistency
/// after each individual write.</remarks>
public interface IBatchWriteStrategy
{
    /// <summary>
    /// Writes every locally changed variable in this batch, in the order the strategy defines, so
    /// the device stays consistent after each single write. Progress text is reported through the
    /// given progress object.
    /// </summary>
    Task WriteLocallyChangedVariables(StringProgress progress);
}
