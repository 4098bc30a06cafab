/*
 * Sensor-information group for all Slim FlexTop models. Its association check accepts any Slim doc
 * without looking at the device model. It has sorting index 0, against 1 for the general groups.
 * It shows an editable tag, the serial number as text, and a production date taken from
 * ProductionDateCalculatedParameter. It gives the base class the serial number, the tag, and the
 * separate year, month and day parameters.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups
{
    public class IdentificationGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopSlimDeviceModelBase>
    {
        public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager) { }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.SensorInfo;

        /// <inheritdoc />
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => 
            doc is Docs.DocViewModelBase;

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // The tag gets a text box, so it is the only editable field in this group.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<TagParameter>()));
            
            // The serial number and production date use text blocks and cannot be edited here.
            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(DeviceModel.GetParameter<SerialNumberParameter>()));

            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(DeviceModel.GetParameter<ProductionDateCalculatedParameter>()));
        }

        /// <inheritdoc />
        protected override void SetupRelevantParameterCollection()
        {
            // The year, month and day parameters are listed individually, while the displayed date
            // comes from ProductionDateCalculatedParameter.
            var parameterCollectionas = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<SerialNumberParameter>(),
                DeviceModel.GetParameter<TagParameter>(),
                DeviceModel.GetParameter<YearParameter>(),
                DeviceModel.GetParameter<MonthParameter>(),
                DeviceModel.GetParameter<DayParameter>(),
            };

            _parameterCollection = new ParameterCollection(parameterCollectionas);
        }
    }
}
