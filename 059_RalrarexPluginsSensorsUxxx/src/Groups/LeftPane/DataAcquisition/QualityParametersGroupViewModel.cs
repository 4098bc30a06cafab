/*
 * Shows a quality value and an editable bit threshold for data-acquisition documents whose device
 * model has both quality parameters attached. The association check tests the concrete parameter
 * types, while the components fetch them through their interfaces. Both components are added
 * directly to the group without a section.
 */
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.DataAcquisition
{
    public class QualityParametersGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        public QualityParametersGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.QualityParameters;

        public override int SortingIndex => 3;

        /// <summary>
        /// Rejects any document that is not a DataAcquisitionDocViewModelBase, then requires both
        /// QualityValueParameter and QualityBitThresholdParameter to be attached; either one
        /// missing hides the group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            var docViewModel = doc as DataAcquisitionDocViewModelBase;
            if (docViewModel == null)
                return false;

            return docViewModel.DeviceModel.IsParameterAttached<QualityValueParameter>() &&
                docViewModel.DeviceModel.IsParameterAttached<QualityBitThresholdParameter>();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The quality value is shown as read-only text.
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IQualityValueParameter>()));
            // The bit threshold uses a text box, so it can be edited from this group.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IQualityBitThresholdParameter>()));
        }
    }
}
