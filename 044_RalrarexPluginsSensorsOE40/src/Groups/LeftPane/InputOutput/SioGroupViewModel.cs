/*
 * Adds a single combo box bound to ISio1FunctionSelectionParameter to a group offered for
 * input/output documents. The help tip is registered on the group in the constructor.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.InputOutput
{
    public class SioGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public SioGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.SerialInputOutput");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.SerialInputOutput1;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any document derived from InputOutputDocViewModelBase matches, and a null doc does
            // not.
            return doc is InputOutputDocViewModelBase;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            // This parameter is looked up by interface type, whereas the parameters in the other
            // groups are looked up by concrete class.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISio1FunctionSelectionParameter>()));
        }

        #endregion
    }
}
