/*
 * A named section of device group components that can show a help tip. A null or empty display
 * name means the section has no header.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public class DeviceGroupSectionViewModel : DeviceGroupComponentsContainerBaseViewModel, IHaveHelpTip
    {
        public DeviceGroupSectionViewModel(string displayName)
        {
            DisplayName = displayName;
        }
        

        public bool HasHeader => !string.IsNullOrEmpty(DisplayName);

        public IHelpTipService HelpTipService { get; set; }

        public string HelpId { get; set; }

        public bool HelpIsValid { get; set; }

        public virtual void HelpTipButtonPressed(object args)
        {
            // Only arguments implementing IHavePopup are shown; other arguments, or a missing
            // HelpTipService, do nothing.
            if (!(args is IHavePopup))
            {
                return;
            }

            HelpTipService?.Show(HelpId, (IHavePopup) args);
        }
    }
}
