using System.Linq;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Makes a device's configuration (DCF): a copy of its description in which each object that a
/// variable of the device holds a value for carries that value as its parameter value.
/// </summary>
public class DcfFactory : IDcfFactory
{
    public IDeviceDescription Create(ICanOpenDevice canOpenDevice)
    {
        var eds = canOpenDevice.Eds;
        var dcf = new DeviceDescription
        {
            Type = DeviceDescriptionType.Dcf,
            DescriptionFileInfo = ((DescriptionFileInfo)eds.DescriptionFileInfo).Clone(),
            DeviceInfo = eds.DeviceInfo.Clone(),
            MandatoryObjects = eds.MandatoryObjects,
            OptionalObjects = eds.OptionalObjects,
            ManufacturerObjects = eds.ManufacturerObjects,
            DummyUsage = eds.DummyUsage,
            Comments = eds.Comments,
            ObjectDictionary = eds.ObjectDictionary.ToDictionary(o => o.Key, o => o.Value.Clone()),
        };

        foreach (var variable in canOpenDevice.Variables.ExtractCompositeAndPlainVariables().plainVariables)
        {
            if (!dcf.ObjectDictionary.TryGetValue(variable.Item.Index, out var edsObject) || variable.GetValue() is not { } value)
            {
                continue;
            }

            var subIndex = variable.Item.GetSubIndex();
            var target = edsObject.Items.Count == 0 ? edsObject : edsObject.Items.FirstOrDefault(i => i.SubIndex == subIndex);
            if (target != null)
            {
                target.ParameterValue = value;
            }
        }

        return dcf;
    }
}
