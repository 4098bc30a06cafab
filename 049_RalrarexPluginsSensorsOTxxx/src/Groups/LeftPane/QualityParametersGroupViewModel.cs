/*
 * Builds the quality parameters group, shown only with quality documents, which holds a single
 * text box bound to the device's quality bit threshold parameter.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.HelpTip.Service;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane
{
    public class QualityParametersGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {

        #region Method Definitions

        public QualityParametersGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
        }

        #region DeviceGroupBaseVm
        public override string DisplayName => GroupTitles.QualityParameters;

        public override int SortingIndex => 0;

        /// <summary>
        /// Only the document type is checked; QualityDocViewModelBase and its subclasses match.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is QualityDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The component is added straight to the group without a section, and the parameter is
            // read without an IsParameterAttached check, so this group relies on the device model
            // having it.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IQualityBitThresholdParameter>()));
        }

        #endregion

        #endregion
    }
}
