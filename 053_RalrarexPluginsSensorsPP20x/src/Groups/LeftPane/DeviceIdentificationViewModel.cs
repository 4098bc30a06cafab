/*
 * Builds the sensor-info group for the flex data acquisition parametrization document. It shows
 * the pressure range, output type and seal material as label-plus-text rows. It also hands the
 * same three parameters to the base class as the group's relevant parameter collection. The base
 * class calls InitializeComponents and SetupRelevantParameterCollection, and both use DeviceModel,
 * so the rows and the relevant collection stay in step only if the two lists are changed together.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane
{
    public class DeviceIdentificationViewModel : ShowWhenAllReadGroupViewModelBase<PP20xDeviceModelBase>
    {
        #region Constructors

        public DeviceIdentificationViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        #endregion Constructors

        #region Public properties

        public override string DisplayName => GroupTitles.SensorInfo;
        /// <summary>
        /// Index 0 puts this group before the input settings group, which uses index 1.
        /// </summary>
        public override int SortingIndex => 0;

        #endregion Public properties

        #region Public methods

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the type of the document is checked; the item argument is ignored, so this
            // group is attached to every document of that type.
            return doc is Docs.Parametrization.SubDocs.FlexDataAcquisitionParametrizationDocViewModel;
        }

        #endregion Public methods

        #region Private methods

        protected override void InitializeComponents()
        {
            AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<PressureRangeParameter>()));
            AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<FlexOutputTypeParameter>()));
            AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<SealMaterialParameter>()));
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Keep this list in line with the three components added in InitializeComponents: a
            // parameter shown there but missing here is not part of the collection passed to the
            // base class.
            var relevantParameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<PressureRangeParameter>(),
                DeviceModel.GetParameter<FlexOutputTypeParameter>(),
                DeviceModel.GetParameter<SealMaterialParameter>(),
            };
            _parameterCollection = new ParameterCollection(relevantParameters);
        }

        #endregion Private methods
    }
}
