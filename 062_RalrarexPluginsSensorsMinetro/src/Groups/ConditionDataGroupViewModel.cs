/*
 * Adds a condition data group to the alternative pane of parametrization and monitoring documents
 * for Minetro device models. The group holds a single text-and-text-block component bound to the
 * model's quality value parameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
	public sealed class ConditionDataGroupViewModel :
		DeviceGroupBaseViewModel<MinetroDeviceModelBase>
	{
		public ConditionDataGroupViewModel(
			IDeviceModelManager deviceModelManager
			)
			: base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.ConditionData;
		/// <summary>
		/// Uses the same index as LocalUserInterfaceGroupViewModel, but unlike that group it is
		/// placed on the alternative pane.
		/// </summary>
		public override int SortingIndex => 2;
		public override bool IsOnAlternativePane => true;
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// The item is ignored, so the group is offered for every item in these two document
			// types and in no others.
			return doc is ParametrizationDocViewModel ||
			       doc is MonitoringDocViewModel;
		}

		/// <summary>
		/// Assumes every MinetroDeviceModelBase carries a quality value parameter, since it is fetched
		/// without an IsParameterAttached check.
		/// </summary>
		protected override void InitializeDeviceGroupComponents()
		{
			// The component is added directly to the group rather than inside a section.
			AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
				DeviceModel.GetParameter<IQualityValueParameter>(),
				true
				));
		}
	}
}
