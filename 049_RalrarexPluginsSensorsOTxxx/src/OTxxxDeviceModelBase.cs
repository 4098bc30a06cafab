/*
 * Abstract base for device models that passes its four injected services unchanged to
 * DeviceModelBase and defines shared range, label and unit constants. It reports the distance
 * range as the limiter bounds of the first SSC1 set point parameter. GetDistanceRange is virtual,
 * so a derived model can take its bounds from another parameter instead.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Base device model for OTxxx device.
	/// </summary>
	public abstract class OTxxxDeviceModelBase : DeviceModelBase, INeedTeachAssistantWithSpecialHandling
	{
		/// <summary>
		/// Allowed SSC count values run from 1 to 32000.
		/// </summary>
		public const long SscCountMinRangeValue = 1;
		public const long SscCountMaxRangeValue = 32000;
		/// <summary>
		/// Quality values run from 0 to 3000 and are paired with QualityUnit, a percentage.
		/// </summary>
		public const long QualityValueMinRange = 0;
		public const long QualityValueMaxRange = 3000;
		public const string DistanceText = "Distance";
		public const Unit DistanceUnit = Unit.Millimeter;
		public const Unit QualityUnit = Unit.Percentage;

		/// <summary>
		/// Constructor with DI.
		/// </summary>
		protected OTxxxDeviceModelBase (ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base (sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		public virtual (double min, double max) GetDistanceRange ()
		{
			// GetParameter looks up the attached set point by interface, so the returned range is
			// whatever limits that parameter's Limiter was built with, not fixed numbers.
			var sp1 = GetParameter<ISsc1SetPoint1Parameter> ();
			return (sp1.Limiter.Min, sp1.Limiter.Max);
		}
	}
}
