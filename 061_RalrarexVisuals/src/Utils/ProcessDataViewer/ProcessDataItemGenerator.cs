/*
 * Turns a device menu's process data input or output roots into viewer rows grouped by Condition.
 * Each root yields one Condition and a list of DataViewerEntryObject rows. The rows get octet
 * placement from the root's total bit length.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class ProcessDataItemGenerator : IProcessDataItemGenerator
{
    /// <summary>
    /// One factory instance is shared by every entry this generator creates.
    /// </summary>
    private readonly IDisplayFormatHandlerFactory _displayFormatHandlerFactory = new DisplayFormatHandlerFactory();

    public Dictionary<Condition, List<DataViewerEntryObject>> GeneratePdiObjectDictionary(
        DeviceUserMenu deviceMenu)
    {
        return GenerateProcessDataObject(deviceMenu.ProcessDataIn);
    }

    public Dictionary<Condition, List<DataViewerEntryObject>> GeneratePdoObjectDictionary(
        DeviceUserMenu deviceMenu)
    {
        return GenerateProcessDataObject(deviceMenu.ProcessDataOut);
    }


    private Dictionary<Condition, List<DataViewerEntryObject>> GenerateProcessDataObject(
        IMenuItem[] processDataRootItems)
    {
        var processDataEntryObjects = new Dictionary<Condition, List<DataViewerEntryObject>>();
        foreach (var conditionRoot in processDataRootItems)
        {
            // The first child carries the total bit length and holds the elements. A root with no
            // children makes First throw.
            var childRootForProcessDataSize = conditionRoot.Children.First();
            List<DataViewerEntryObject> entryObjects;

            var processDataSize =
                childRootForProcessDataSize.GetMetaDataValueDirectlyOrFromDataItem<BitLengthMetaData, int>();
            // Only a ParameterValueCondition produces a filled Condition, with its value narrowed
            // to a byte. Any other condition, or none, yields a default Condition.
            var condition = conditionRoot.GetMetaDataValue<ConditionMetaData, ICondition>() is
                ParameterValueCondition processDataCondition
                ? new Condition
                {
                    Variable = processDataCondition.VariableId,
                    SubIndex = processDataCondition.SubIndex,
                    Value = (byte)processDataCondition.Value
                }
                : new Condition();

            // A record with children yields one row per child. A plain variable becomes a single
            // row from the child itself.
            if (childRootForProcessDataSize.Children.Any())
            {
                entryObjects = [];
                entryObjects.AddRange(childRootForProcessDataSize.Children.Select(x =>
                    new DataViewerEntryObject(x, _displayFormatHandlerFactory)));
            }
            else
            {
                entryObjects =
                [
                    new DataViewerEntryObject(childRootForProcessDataSize, _displayFormatHandlerFactory)
                ];
            }


            SetOctetsForEntryObjects(processDataSize, entryObjects);

            // Dictionary.Add throws if two roots produce equal Conditions.
            processDataEntryObjects.Add(condition, entryObjects);
        }

        return processDataEntryObjects;
    }


    private void SetOctetsForEntryObjects(int processDataSize, List<DataViewerEntryObject> entryObjects)
    {
        // This is the index of the last octet: a 16-bit process data gives (16 / 8) - 1 = 1.
        var octets = (processDataSize / 8) - 1;
        foreach (var entryObject in entryObjects)
        {
            entryObject.Octet = new OctetUsage(octets, entryObject.Size, entryObject.BitOffset);
        }
    }
}
