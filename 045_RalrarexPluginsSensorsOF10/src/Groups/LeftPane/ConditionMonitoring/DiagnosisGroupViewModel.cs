/*
 * Left-pane diagnosis group shown next to the condition-monitoring document. It has sorting index
 * 0 and holds two buttons, one for the device model's application-reset command and one for its
 * back-to-box reset command.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Plugins.Sensors.OF10.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.LeftPane.ConditionMonitoring
{
    public class DiagnosisGroupViewModel : DeviceGroupBaseViewModel<OF10DeviceModelBase>
    {
        /// <inheritdoc />
        public DiagnosisGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.Diagnosis;
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; only the doc type decides, and subclasses of
            // CmDocViewModel also match.
            return doc is CmDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Buttons are added in this order, application reset first; each command is fetched
            // without a HasParameter-style check.
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IApplicationResetCommand>()));
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IBackToBoxResetCommand>()));
        }
    }
}
