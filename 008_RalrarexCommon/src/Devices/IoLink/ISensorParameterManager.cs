/*
 * Moves sensor parameters as string-keyed dictionaries through export, validation, import and
 * snapshots.
 */
using System.Collections.Generic;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Devices.IoLink;

public interface ISensorParameterManager
{
    /// <summary>
    /// The progress reporter defaults to null, so callers may omit it.
    /// </summary>
    void ImportParameters(Dictionary<string, object> parameters, IIoLinkSensor sensor, CountProgress progress = null);
    Dictionary<string, object> ExportParameters(IIoLinkSensor sensor);
    Dictionary<string, object> ValidateImportParameters(IIoLinkSensor sensor, Dictionary<string, object> parameters);
    SnapshotParameterInfo[] GetDataSnapshot(IIoLinkSensor sensor);
}
