/*
 * Builds a device group with two reset buttons, and offers it only when the active document is a
 * CmDocViewModel. The constructor registers the group itself with the help-tip service under a
 * fixed key. InitializeDeviceGroupComponents then fills the group from commands that it looks up
 * on DeviceModel, which the base class provides.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Plugins.Sensors.OE40.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.ConditionMonitoring
{
    public class DiagnosisGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public DiagnosisGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.Diagnosis");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.Diagnosis;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, and only the runtime type of doc decides. A null doc
            // gives false, because a type pattern never matches null.
            return doc is CmDocViewModel;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            // Both commands are looked up by interface type. The application reset button is added
            // before the back-to-box reset button.
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IApplicationResetCommand>()));
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IBackToBoxResetCommand>()));
        }

        #endregion
    }
}
