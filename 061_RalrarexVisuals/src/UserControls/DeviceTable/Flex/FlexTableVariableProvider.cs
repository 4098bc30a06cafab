/*
 * Supplies the variables shown in a flex device table. They come either from a connected sensor or
 * are built from a device description alone, and are split once, at construction, into composite
 * and plain collections. Lookups by id search both collections. Process data is not supported, so
 * those lookups return null or an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex;

public class FlexTableVariableProvider : ITableVariableProvider
{
    private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeVariables;
    private readonly ICollection<ISensorVariable> _variables;

    public FlexTableVariableProvider(IFlexSensor sensor)
    {
        (_compositeVariables, _variables) = sensor.Variables.ExtractCompositeAndPlainVariables();
    }

    public FlexTableVariableProvider(FlexDescription flexDescription, IFlexFactorySelector flexFactorySelector)
    {
        (_compositeVariables, _variables) = CreateVariables(flexDescription, flexFactorySelector).ExtractCompositeAndPlainVariables();
    }

    public ISensorVariable GetVariable(string id)
    {
        // Plain variables are searched first, so when a plain and a composite variable share an
        // id, the plain one is returned.
        return _variables.FirstOrDefault(v => v.Id == id)
               ?? _compositeVariables.FirstOrDefault(v => ((ISensorVariable)v).Id == id);
    }

    public ISensorVariable GetProcessDataVariable(string id)
    {
        return null;
    }

    public IEnumerable<ISensorVariable> GetVariables()
    {
        // Composite variables come first in the combined sequence.
        return _compositeVariables.Concat(_variables);
    }

    public IEnumerable<ISensorVariable> GetProcessDataVariables()
    {
        return Enumerable.Empty<ISensorVariable>();
    }

    /// <summary>
    /// This is an iterator, so the factories are chosen and each variable is created only when the
    /// result is enumerated, here by the split in the constructor. Every variable shares the one
    /// NullFlexAccessor instance.
    /// </summary>
    private IEnumerable<ISensorVariable> CreateVariables(FlexDescription deviceDescription, IFlexFactorySelector flexFactorySelector)
    {
        var (dataItemFactory, sensorVariableFactory) = GetVariableFactory(deviceDescription.DeviceDescription, flexFactorySelector);

        IFlexAccessor flexAccessor = new NullFlexAccessor();

        foreach (var variable in deviceDescription.DeviceDescription.Variables)
        {
            var flexDataItem = dataItemFactory.CreateDataItem(variable, deviceDescription.DeviceDescription);
            yield return sensorVariableFactory.Create(flexDataItem, flexAccessor);
        }
    }

    /// <summary>
    /// Both factories are picked from the same description.
    /// </summary>
    private (IDataItemFactory, IFlexSensorVariableFactory) GetVariableFactory(Ralrarex.Common.Flex.DeviceDescription.FlexDeviceDescription deviceDescription, IFlexFactorySelector flexFactorySelector)
    {
        return (flexFactorySelector.GetDataItemFactory(deviceDescription), flexFactorySelector.GetSensorVariableFactory(deviceDescription));
    }
}
