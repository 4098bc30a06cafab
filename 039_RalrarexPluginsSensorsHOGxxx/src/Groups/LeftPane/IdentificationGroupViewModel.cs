/*
 * Builds the identification group shown for a HOGxxx device model. The constructor links the group
 * to its help tip, and the overrides set its sort index and limit it to chart documents.
 * InitializeDeviceGroupComponents adds six rows, each bound to one parameter from DeviceModel:
 * five through text-block view models and the application tag through a text-box view model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane
{
    public class IdentificationGroupViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // Links this instance to the identification help id once, at construction.
            helpTipServiceAllocator.Assign(this, HelpIds.Identification);
        }

        public override int SortingIndex => 0;

        public override string DisplayName => GroupTitles.Identification;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the document's type decides association; item is ignored, so every document
            // deriving from ChartDocViewModelBase shows this group.
            return doc is ChartDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The explicit casts throw InvalidCastException if GetParameter returns an object not
            // implementing the cast interface.
            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel((IStringParameter)DeviceModel.GetParameter<ProductNameParameter>(), false, null));

            // Product id is numeric, so it uses the numeric view model instead of the string one.
            AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel((INumericParameter)DeviceModel.GetParameter<ProductIdParameter>(), false, null));

            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel((IStringParameter)DeviceModel.GetParameter<SerialNumberParameter>(), false, null));

            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel((IStringParameter)DeviceModel.GetParameter<SoftwareVersionParameter>(), false, null));

            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel((IStringParameter)DeviceModel.GetParameter<ManufacturingDateParameter>(), false, null));

            // Unlike the rows above, this view model takes only the parameter, with no flag or
            // null argument.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel((IStringParameter)DeviceModel.GetParameter<ApplicationTagParameter>()));
        }
    }
}
