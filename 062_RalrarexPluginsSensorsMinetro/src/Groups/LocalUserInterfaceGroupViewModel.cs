/*
 * Builds the local user interface group for Minetro device models in parametrization and
 * monitoring documents. A section is added only for each optional parameter that the model
 * actually has attached. The teach mode appears as a combo box in either its signed or its plain
 * parameter form, and the qTeach timeout appears as an editable text box.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
	/// <summary>
	/// IHaveDeviceAccessRestriction adds no members that are implemented in this class.
	/// </summary>
	public sealed class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<MinetroDeviceModelBase>, IHaveDeviceAccessRestriction
	{
		public LocalUserInterfaceGroupViewModel(
			IDeviceModelManager deviceModelManager)
			: base(deviceModelManager)
		{
		}

		public override string DisplayName=> GroupTitles.LocalUserInterface;

		public override int SortingIndex => 2;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is ParametrizationDocViewModel ||
			       doc is MonitoringDocViewModel;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			// The two teach mode checks are independent. A model that carries both parameters gets
			// two sections, both titled "Local teach mode".
			if (DeviceModel.IsParameterAttached<LocalTeachModeSignedParameter>())
			{
				AddSection(new DeviceGroupSectionViewModel("Local teach mode"))
					.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
						DeviceModel.GetParameter<LocalTeachModeSignedParameter>()
					));
			}

			if (DeviceModel.IsParameterAttached<LocalTeachModeParameter>())
			{
				AddSection(new DeviceGroupSectionViewModel("Local teach mode"))
					.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
						DeviceModel.GetParameter<LocalTeachModeParameter>()
					));
			}

			// If this parameter is absent, there is no qTeach section. A model with none of the
			// three parameters yields a group with no components.
			if (DeviceModel.IsParameterAttached<QTeachTimeOutParameter>())
			{
				AddSection(new DeviceGroupSectionViewModel("qTeach settings"))
					.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
						DeviceModel.GetParameter<QTeachTimeOutParameter>()
					));
			}
		}
	}
}
