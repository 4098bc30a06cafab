/*
 * An IODD item with dynamic visibility whose nullable condition handler can be read and replaced.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IIoddConditionalItemViewModel : IIoddItem, IHaveDynamicVisibility
    {
        IConditionHandler? ConditionHandler { get; set; }
    }
}
