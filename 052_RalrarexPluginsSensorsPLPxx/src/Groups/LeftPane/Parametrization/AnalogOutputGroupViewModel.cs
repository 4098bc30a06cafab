/*
 * Builds the analog output panel of a device group from device model parameters, in four titled
 * sections: mode, scaling, range and error values. The constructor only keeps the help-tip
 * allocator. The sections are built later in InitializeDeviceGroupComponents, which fetches each
 * parameter from DeviceModel by interface and wraps it in a combo box or text box row. The group
 * attaches only to the input/output monitoring and parametrization docs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.LeftPane.Parametrization
{
    public class AnalogOutputGroupViewModel : PLPxxGroupViewModelBase
    {
        /// <summary>
        /// Kept from construction because help tips are attached one per section, and the sections
        /// only exist once InitializeDeviceGroupComponents runs.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.AnalogOutput;

        /// <summary>
        /// Fixed value 3, alongside 1 for general settings and 2 for level correction in this
        /// folder.
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument plays no part, so the result depends only on the runtime type of
            // doc. Any other doc type, or a null doc, yields false.
            return doc is InputOutputMonitoringDocViewModel ||
                   doc is InputOutputParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The section returned by AddComponent is the object that then receives its help key
            // and its child rows.
            DeviceGroupSectionViewModel modeSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Mode"));
            _helpTipServiceAllocator.Assign(modeSubGroup, "PLPxx.AnalogOutput.Mode");

            // The enabled flag is the only combo box row in this panel; every other row below is a
            // text box.
            modeSubGroup.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IAnalogOutputEnabledParameter>()));

            DeviceGroupSectionViewModel scalingSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Scaling"));
            _helpTipServiceAllocator.Assign(scalingSubGroup, "PLPxx.AnalogOutput.Scaling");

            scalingSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMeasurementValueAt4MAParameter>()));
            scalingSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<IMeasurementValueAt20MAParameter>()));

            DeviceGroupSectionViewModel rangeSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Range"));
            _helpTipServiceAllocator.Assign(rangeSubGroup, "PLPxx.AnalogOutput.Range");

            rangeSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<IOutputCurrentMinParameter>()));
            rangeSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<IOutputCurrentMaxParameter>()));

            // The error values section holds two current rows, each read from its own parameter
            // interface, in the same add, tag and fill order as the sections above.
            DeviceGroupSectionViewModel errorValuesSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Error values"));
            _helpTipServiceAllocator.Assign(errorValuesSubGroup, "PLPxx.AnalogOutput.ErrorValues");

            errorValuesSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<ISystemErrorCurrentParameter>()));
            errorValuesSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<INotImmersedCurrentParameter>()));
        }
    }
}
