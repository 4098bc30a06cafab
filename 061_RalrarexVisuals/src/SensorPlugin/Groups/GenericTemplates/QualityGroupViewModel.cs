using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

/// <summary>
/// Panel with read-only quality values and editable quality thresholds; each row appears only when
/// the device has the matching parameter.
/// </summary>
public sealed class QualityGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	private readonly IEnumerable<Type> _associatedDocTypes;

	public override string DisplayName => GroupTitles.QualitySettings;
	public override bool IsOnAlternativePane => false;

	public QualityGroupViewModel(
		IDeviceModelManager deviceModelManager,
		IHelpTipServiceAllocator helpTipServiceAllocator, 
		IEnumerable<Type> associatedDocTypes,
		string? helpId = default,
		int sortingIndex = 3)
		: base(deviceModelManager)
	{
		_associatedDocTypes = associatedDocTypes;

		SortingIndex = sortingIndex;

		// Unlike the other panels, this one always gets a help tip: a null id falls back to
		// "Visuals.Quality". An empty string is passed on unchanged.
		var helpTipId = helpId ?? "Visuals.Quality";
		helpTipServiceAllocator.Assign(this, helpTipId);
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		// Matches by runtime type, so derived document types qualify too; an empty list hides the
		// panel everywhere.
		return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// The long and float forms are checked separately, so a device that has both shows two
		// value rows.
		if (DeviceModel.HasParameter<IQualityValueLongParameter>())
		{
			var parameter = DeviceModel.GetParameter<IQualityValueLongParameter>();
			var deviceGroupParameterViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(parameter);

			AddComponent(deviceGroupParameterViewModel);
		}

		if (DeviceModel.HasParameter<IQualityValueFloatParameter>())
		{
			var parameter = DeviceModel.GetParameter<IQualityValueFloatParameter>();
			var deviceGroupParameterViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(parameter);

			AddComponent(deviceGroupParameterViewModel);
		}

		// Thresholds use a text box so the user can edit them, while the quality values above are
		// text blocks for display only.
		if (DeviceModel.HasParameter<IQualityBitThresholdLongParameter>())
		{
			var parameter = DeviceModel.GetParameter<IQualityBitThresholdLongParameter>();
			var deviceGroupParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(parameter);
			AddComponent(deviceGroupParameterViewModel);
		}

		if (DeviceModel.HasParameter<IQualityBitThresholdFloatParameter>())
		{
			var parameter = DeviceModel.GetParameter<IQualityBitThresholdFloatParameter>();
			var deviceGroupParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(parameter);
			AddComponent(deviceGroupParameterViewModel);
		}
	}
}
