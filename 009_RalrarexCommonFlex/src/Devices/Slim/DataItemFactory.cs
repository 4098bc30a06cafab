/*
 * Turns Slim variable descriptions into generic data items that carry the metadata
 * DataItemAccessor needs. Plain and sub-variables get an address and a memory area, and
 * sub-variables also get an optional bit offset. A combined variable gets a list of such sub-items
 * rather than its own address. A composite variable becomes a composite item whose children point
 * back to it through ParentItem. Some variables, picked by name, are marked to skip automatic
 * sync.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.Slim;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.Devices.MetaData;

namespace Ralrarex.Common.Flex.Devices.Slim
{
    public class DataItemFactory : DataItemFactoryBase
    {
        /// <summary>
        /// Dispatch is on the concrete variable type. Any other type throws NotSupportedException.
        /// </summary>
        public override IDataItem CreateDataItem(IFlexVariable variable, FlexDeviceDescription deviceDescription)
        {
            return variable switch
            {
                SlimVariable ioLinkVariable => CreateDataItemForVariable(ioLinkVariable),
                SlimCombinedVariable cv => CreateCombinedDataItem(cv),
                SlimCompositeVariable cdi => CreateDataItemForRecord(cdi),
                _ => throw new NotSupportedException("Variable type not supported"),
            };
        }

        /// <summary>
        /// Slim devices support no command items, so this always throws.
        /// </summary>
        public override IDataItem CreateCommandItem(IFlexCommand command)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// GetAreaMetaData and GetAddressMetaData throw for types outside their switches, so only
        /// Slim variable and sub-variable types get past here.
        /// </summary>
        private IDataItem CreateDataItemForVariable(IFlexVariable flexVariable)
        {
            var metaData = GetGeneralMetaData(flexVariable);
            metaData.Add(GetAddressMetaData(flexVariable));
            metaData.Add(GetAreaMetaData(flexVariable));

            // Special case, for Measurement variable on Slim device.
            if(flexVariable.Name.Equals("Measurement"))
                metaData.Add(new SkipAutomaticSyncMetaData(true));

            // Non-sub-variables end here, with no bit offset metadata.
            if (!(flexVariable is SlimSubVariable ioLinkSubVariable))
                return new GenericDataItem(metaData);

            if (ioLinkSubVariable.BitOffset != null)
                metaData.Add(new BitOffsetMetaData(ioLinkSubVariable.BitOffset.Value));

            return new GenericDataItem(metaData);
        }

        /// <summary>
        /// The combined item itself gets no address or area metadata, because reads and writes use
        /// each sub-item's own metadata.
        /// </summary>
        private IDataItem CreateCombinedDataItem(SlimCombinedVariable combinedVariable)
        {
            var metaData = GetGeneralMetaData(combinedVariable);

            var combinedVariables = new List<IDataItem>();
            foreach (var variable in combinedVariable.SubVariables)
            {
                // Entries that are not SlimSubVariable are dropped without error.
                if (variable is SlimSubVariable ioLinkVariable)
                    combinedVariables.Add(CreateDataItemForVariable(ioLinkVariable));
            }
            
            metaData.Add(new ItemsToCombineMetaData(combinedVariables));

            // Special case, for the CJC_Table and TC_Table variables on the Slim device.
            if ((combinedVariable.Name.Contains("CJC_Table_") || combinedVariable.Name.Contains("TC_Table_")) && combinedVariable.Name.Contains("["))
            {
                metaData.Add(new SkipAutomaticSyncMetaData(true));
            }

            return new GenericDataItem(metaData);
        }

        /// <summary>
        /// The parent gets bit offset 0 plus its own address and area. The accessor reads children
        /// at this parent address.
        /// </summary>
        private ICompositeDataItem CreateDataItemForRecord(SlimCompositeVariable slimCompositeVariable)
        {
            if (slimCompositeVariable is null)
                throw new NotSupportedException("Composite variables only supported for Slim");

            var metaData = GetGeneralMetaData(slimCompositeVariable);
            metaData.Add(new BitOffsetMetaData(0));
            metaData.Add(GetAddressMetaData(slimCompositeVariable));
            metaData.Add(this.GetAreaMetaData(slimCompositeVariable));

            var compositeItem = new GenericCompositeDataItem(metaData);

            List<IDataItem> subvarList = new List<IDataItem>();
            if (slimCompositeVariable.SubVariables.Any())
            {
                foreach (IFlexSubVariable subVariable in slimCompositeVariable.SubVariables)
                {
                    // ParentItem must be set, because the accessor and the sensor variable factory
                    // route child reads and writes through the parent.
                    IDataItem item = CreateDataItemForVariable(subVariable);
                    item.ParentItem = compositeItem;
                    subvarList.Add(item);
                }
            }

            // A composite without sub-variables still gets an empty child list.
            compositeItem.SetChildren(subvarList);
            return compositeItem;
        }

        private MemoryAreaMetaData GetAreaMetaData(IFlexVariable variable) => variable switch
        {
            SlimVariable ioLinkVariable => new MemoryAreaMetaData(ioLinkVariable.MemoryArea),
            SlimSubVariable ioLinkSubVariable => new MemoryAreaMetaData(ioLinkSubVariable.MemoryArea),
            SlimCompositeVariable slimCompositeVariable => new MemoryAreaMetaData(slimCompositeVariable.MemoryArea),
            _ => throw new NotSupportedException("Variable type not supported")
        };

        /// <summary>
        /// A sub-variable with no address gets address 0 through GetValueOrDefault.
        /// </summary>
        private static AddressMetaData GetAddressMetaData(IFlexVariable variable) => variable switch
        {
            SlimVariable ioLinkVariable => new AddressMetaData(ioLinkVariable.Address),
            SlimSubVariable ioLinkSubVariable => new AddressMetaData(ioLinkSubVariable.Address.GetValueOrDefault()),
            SlimCompositeVariable slimCompositeVariable => new AddressMetaData(slimCompositeVariable.Address),
            _ => throw new NotSupportedException("Variable type not supported")
        };
    }
}
