/*
 * Shared builder for an output's startup settings group: subclasses pass their own parameters and
 * get two sections, a radio-button startup state section followed by a Times section with hold
 * time and test time text boxes. Each section gets its own help tip.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases
{
    public abstract class InputOutputStartupBase : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        protected InputOutputStartupBase(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <summary>
        /// Sections appear in the order added, startup state first, then Times with hold time above
        /// test time; calling this more than once would add the sections again.
        /// </summary>
        protected void InitializeDeviceGroupComponentsWith(ILongParameter outputStartupHoldTimeParameter, IStateParameter startupStateParameter, ILongParameter startupTestTimeParameter)
        {
            var startupSection = new DeviceGroupSectionViewModel("Startup state");
            _helpTipServiceAllocator.Assign(startupSection, HelpIds.InputOutputStartupState40001);
            startupSection.AddComponent(new DeviceGroupRadioBoxViewModel(startupStateParameter));
            AddSection(startupSection);

            var timeSection = new DeviceGroupSectionViewModel("Times");
            _helpTipServiceAllocator.Assign(timeSection, HelpIds.InputOutputTimes40001);
            timeSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(outputStartupHoldTimeParameter));
            timeSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(startupTestTimeParameter));
            AddSection(timeSection);
        }
    }
}
