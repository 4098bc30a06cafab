/*
 * Lists a Flex description with its name on the left and its device ID on the right and in the
 * tooltip.
 */
using System;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector
{
    public class FddEntryViewModel : ItemSelectorTwoStringsViewModel
    {
        public FddEntryViewModel(FlexDeviceDescription fdd) : base(fdd, true)
        {
            Text = fdd.Name;
            RightText = fdd.DeviceId.ToString();
            ToolTipText = "Device ID:\t" + RightText + "\n" + Text;
            ExtendedFilter = MatchesDeviceId;
        }
        
        /// <summary>
        /// Uses an ordinal, case-sensitive substring test, so "12" matches ID 4123.
        /// </summary>
        private bool MatchesDeviceId(string text) => RightText.Contains(text);
    }
}
