/*
 * Turns the Flex variables and commands of a ModBus device into generic data items, each made of a
 * list of metadata entries. CreateDataItem picks its path by the variable's runtime type. A plain
 * ModBus variable gets the base class's general metadata followed by six function entries. A
 * combined variable gets the general metadata plus one entry holding a data item built recursively
 * for each sub-variable. Any other variable throws, and commands get a fixed five-entry list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.ModBus;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Devices.ModBus.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus
{
    /// <summary>
    /// Builds ModBus data items: a variable carries its function code, sub code and response
    /// options; a combined variable its register parts; a command its function.
    /// </summary>
    public class DataItemFactory : DataItemFactoryBase
    {
        public override IDataItem CreateDataItem(IFlexVariable variable, FlexDeviceDescription deviceDescription)
        {
            switch (variable)
            {
                // A variable that matched both patterns would take this first case, since C# tries
                // switch cases in order.
                case IModBusVariable modBusVariable:
                    var metaData = GetGeneralMetaData(modBusVariable);
                    // The function entries are appended after the general ones, so the general
                    // entries always come first in the list.
                    metaData.AddRange(GetFunctionMetaData(modBusVariable));
                    return new GenericDataItem(metaData);
                case ModBusCombinedVariable combinedVariable:
                    var combinedMetaData = GetGeneralMetaData(combinedVariable);
                    // Each part goes through CreateDataItem again, so a combined part nests and a
                    // part of any other type throws NotSupportedException for the whole item.
                    // ToList runs this at once, so the exception surfaces here rather than later.
                    var parts = combinedVariable.SubVariables.Select(part => CreateDataItem(part, deviceDescription)).ToList();
                    combinedMetaData.Add(new ItemsToCombineMetaData(parts));
                    return new GenericDataItem(combinedMetaData);
                default:
                    throw new NotSupportedException("Variable should be a ModBus variable.");
            }
        }

        /// <summary>
        /// A command is an unsigned item that sends its function when written and reads as 0.
        /// </summary>
        public override IDataItem CreateCommandItem(IFlexCommand command)
        {
            return new GenericDataItem(new List<IMetaData>
            {
                new IdMetaData(command.Name),
                new NameMetaData(command.Name),
                new DataTypeMetaData(DataType.UInteger),
                new AccessMetaData(Access.ReadWrite),
                new FlexCommandMetaData(command)
            });
        }

        /// <summary>
        /// The six entries are yielded lazily, so each enumeration creates fresh objects; AddRange
        /// above enumerates once.
        /// </summary>
        private static IEnumerable<IMetaData> GetFunctionMetaData(IModBusVariable variable)
        {
            yield return new FunctionCodeMetaData(variable.FunctionCode);
            yield return new SubFunctionCodeMetaData(variable.SubFunctionCode);
            yield return new ResponseSizeMetaData(variable.ExpectedResponseLength);
            yield return new ResponseHasSubCodeMetaData(variable.ResponseHasSubCode);
            yield return new NetworkByteOrderMetaData(variable.IsNetworkByteOrder);
            yield return new SpecificResponseByteIndexMetaData(variable.SpecificResponseByteIndex);
        }
    }
}
