/*
 * Builds, from a device user menu, dictionaries that map each condition to its list of data viewer
 * entries, one dictionary for PDI and one for PDO.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.Reference;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer
{
    public interface IProcessDataItemGenerator
    {
        Dictionary<Condition, List<DataViewerEntryObject>> GeneratePdiObjectDictionary(DeviceUserMenu deviceMenu);

        Dictionary<Condition, List<DataViewerEntryObject>> GeneratePdoObjectDictionary(DeviceUserMenu deviceMenu);
    }
}
