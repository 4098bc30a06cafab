/*
 * Shows a single text box for the quality bit threshold parameter of an O200 device model, and
 * only next to quality documents.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane
{
    public class QualityParametersGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        public QualityParametersGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
        {
        }

        public override string DisplayName => GroupTitles.QualityParameters;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
        {
            return doc is QualityDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The threshold parameter is fetched with no IsParameterAttached check, unlike the
            // optional parameters in the local user interface group. It is added straight to the
            // group, with no section around it.
            AddComponent( new DeviceGroupTextAndTextBoxViewModel( DeviceModel.GetParameter<IQualityBitThresholdParameter>() ) );
        }
    }
}
