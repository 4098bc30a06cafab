/*
 * Base view model for an output's settings group. Subclasses pick the function and mode parameters
 * for one output and call InitializeDeviceGroupComponentsWith, which builds two sections, mode
 * first and function second. Each section is tagged with a help tip through the allocator kept
 * from construction.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases
{
    public abstract class InputOutputSettingsBase : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        protected InputOutputSettingsBase(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }
        
        /// <summary>
        /// Arguments are function then mode, the reverse of the order in which the sections are
        /// built; swapping them puts each parameter under the other control and help tip. A null
        /// modeParameter fails at its Title.
        /// </summary>
        protected void InitializeDeviceGroupComponentsWith(ILongParameter functionParameter, ILongParameter modeParameter)
        {
            var modeSection = new DeviceGroupSectionViewModel(modeParameter.Title);
            // Both outputs' settings groups use this same mode help id.
            _helpTipServiceAllocator.Assign(modeSection, HelpIds.InputOutputMode40001);
            modeSection.AddComponent<DeviceGroupRadioBoxViewModel>(new DeviceGroupRadioBoxViewModel(modeParameter));
            AddSection<DeviceGroupSectionViewModel>(modeSection);
            
            var functionSection = new DeviceGroupSectionViewModel("Function");
            _helpTipServiceAllocator.Assign(functionSection, HelpIds.InputOutputFunction);
            functionSection.AddComponent<DeviceGroupRadioButtonsViewModel>(
                new DeviceGroupRadioButtonsViewModel(functionParameter));
            AddSection<DeviceGroupSectionViewModel>(functionSection);
        }
    }
}
