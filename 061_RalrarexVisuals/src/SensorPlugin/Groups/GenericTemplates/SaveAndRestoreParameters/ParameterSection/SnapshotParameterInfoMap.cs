using CsvHelper.Configuration;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;

/// <summary>
/// The columns of a data snapshot file: index, id, name and value of each variable.
/// </summary>
public sealed class SnapshotParameterInfoMap : ClassMap<SnapshotParameterInfo>
{
    public SnapshotParameterInfoMap()
    {
        Map(info => info.Index);
        Map(info => info.Id);
        Map(info => info.Name);
        Map(info => info.Value);
    }
}
