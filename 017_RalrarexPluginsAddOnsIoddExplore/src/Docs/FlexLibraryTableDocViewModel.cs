/*
 * Builds a table document of the variables in a selected Flex device description, with no device
 * attached. HandleCurrentItemChanged stores a newly selected description and asks for a refresh.
 * GetVariables and GetDescription then read that stored description. Each variable comes from the
 * protocol's data item and sensor variable factories and is bound to an accessor that discards
 * writes and reads empty data.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls.Flex;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class FlexLibraryTableDocViewModel : FlexTableDocBaseViewModel
    {
        /// <summary>
        /// This is null until a description has been selected, and GetVariables dereferences it, so
        /// enumeration must not start before one is accepted.
        /// </summary>
        private FlexDeviceDescription _deviceDescription;
        
        public FlexLibraryTableDocViewModel(IClipboard clipboard) : base(clipboard)
        {
        }

        public override bool HasDevice => false;
        
        public override bool IsAssociatedWithItem(IAssociableItem item) => item is FddInfoPage;

        protected override RefreshNeeded HandleCurrentItemChanged(IItemSelectorItemViewModel item)
        {
            // A null item, a non-description item, or a re-selection of the same description keeps
            // the current state and skips the refresh.
            if (!(item?.ItemModel is FlexDeviceDescription deviceDescription) || _deviceDescription == deviceDescription)
            {
                return RefreshNeeded.No;
            }
            
            _deviceDescription = deviceDescription;
            return RefreshNeeded.Yes;
        }

        protected override IEnumerable<ISensorVariable> GetVariables()
        {
            // Because the method is an iterator, factory lookup happens on the first MoveNext and
            // not when GetVariables is called.
            var (dataItemFactory, sensorVariableFactory) = GetVariableFactory(_deviceDescription);
            // One accessor instance is shared by every variable of the enumeration.
            IFlexAccessor flexAccessor = new NullFlexAccessor();
            foreach (var flexVariable in _deviceDescription.Variables)
            {
                var dataItem = dataItemFactory.CreateDataItem(flexVariable, _deviceDescription);
                yield return sensorVariableFactory.Create(dataItem, flexAccessor);
            }
        }

        protected override FlexDeviceDescription GetDescription() => _deviceDescription;

        private (IDataItemFactory dataItemFactory, IFlexSensorVariableFactory sensorVariableFactory)
            GetVariableFactory(FlexDeviceDescription deviceDescription)
            
        {
            // The factories of the description's protocol, as the program's factory selector gives
            // them; a protocol it has none for ends in a NotSupportedException, which stops the
            // variable enumeration.
            var factorySelector = new FlexFactorySelector();
            return (factorySelector.GetDataItemFactory(deviceDescription), factorySelector.GetSensorVariableFactory(deviceDescription));
        }
    }
}
