using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public class DeviceGroupSectionViewModel : DeviceGroupComponentsContainerViewModelBase, IHaveHelpTip
    {
        public DeviceGroupSectionViewModel(string displayName)
        {
            DisplayName = displayName;
        }
        

        public bool HasHeader => !string.IsNullOrEmpty(DisplayName);

        public IHelpTipService HelpTipService { get; set; }

        public string HelpId { get; set; }

        public bool HelpIsValid { get; set; }

        public void HelpTipButtonPressed(object args)
        {
            // The help tip needs a popup host; other arguments are ignored.
            if (!(args is IHavePopup))
            {
                return;
            }

            HelpTipService?.Show(HelpId, (IHavePopup) args);
        }
    }
}
