/*
 * Builds the Input group for a PBMX device, organised into three titled sections: nominal range,
 * customized range and zero correction. SetupRelevantParameterCollection records the parameters
 * the group tracks in the inherited _parameterCollection. AddGroupComponents, reached through
 * InitializeComponents, places components into sections created with AddSection. The two lists are
 * kept by hand and differ: the customized-range and zero-correction boxes use adjustable and
 * zero-correction parameters that the collection does not name.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane
{
    public class InputGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
    {
        public InputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => "Input";
        public override int SortingIndex => 3;

        /// <summary>
        /// Uses the same rule as the identification and output groups: any Docs.DocViewModelBase,
        /// including derived types, matches, and a null doc does not.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.DocViewModelBase;
        }

        protected override void InitializeComponents()
        {
            AddGroupComponents();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Seven parameters are listed, mixing the stored nominal limits with their calculated
            // counterparts, the calculated pressure range and the pressure unit.
            List<IDeviceParameter> collection = new List<IDeviceParameter>()
            {
                DeviceModel.GetParameter<KindOfPressureParameter>(),
                DeviceModel.GetParameter<NominalHighPressureCalculatedParameter>(),
                DeviceModel.GetParameter<NominalLowPressureCalculatedParameter>(),
                DeviceModel.GetParameter<NominalHighPressureParameter>(),
                DeviceModel.GetParameter<NominalLowPressureParameter>(),
                DeviceModel.GetParameter<PressureRangeParameterCalculated>(),
                DeviceModel.GetParameter<PressureUnitParameter>(),
            };

            _parameterCollection = new ParameterCollection(collection);
        }

        private void AddGroupComponents()
        {
            // AddSection returns a DeviceGroupSectionViewModel, and the components for this
            // section are then added to that object rather than to the group directly.
            DeviceGroupSectionViewModel nominalRange = AddSection<DeviceGroupSectionViewModel>(
                new DeviceGroupSectionViewModel("Nominal range"));
            
            // Kind of pressure is shown as a state text block, while the two nominal limits after
            // it use numeric text blocks.
            nominalRange.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(
                   DeviceModel.GetParameter<KindOfPressureParameter>()));


            nominalRange.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                   DeviceModel.GetParameter<NominalLowPressureCalculatedParameter>()));

            nominalRange.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                   DeviceModel.GetParameter<NominalHighPressureCalculatedParameter>()));

            // Unlike the nominal section, the customized limits and the zero correction use
            // text-box components bound to calculated parameters.
            DeviceGroupSectionViewModel customizedRange = AddSection<DeviceGroupSectionViewModel>(
              new DeviceGroupSectionViewModel("Customized range"));

            customizedRange.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<NominalLowPressureAdjustableCalculatedParameter>()));

            customizedRange.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<NominalHighPressureAdjustableCalculatedParameter>()));

            DeviceGroupSectionViewModel zeroCorrection = AddSection<DeviceGroupSectionViewModel>(
              new DeviceGroupSectionViewModel("Zero correction"));

            zeroCorrection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<ZeroCorrectionPressureCalculatedParameter>()));
        }
    }
}
