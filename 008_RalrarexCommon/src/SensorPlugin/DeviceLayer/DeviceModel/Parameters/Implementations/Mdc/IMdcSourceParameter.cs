/*
 * Describes a long-valued source parameter queried through one boolean check per listed source,
 * including measurement, switching, quality and statistical process values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
	public interface IMdcSourceParameter : ILongParameter
	{
		bool IsLevelActive();
		bool IsDistanceActive();
		/// <summary>
		/// Combined check for distance or distance 1, offered beside the separate distance and
		/// distance 1 checks.
		/// </summary>
		bool IsDistanceOrDistance1Active();
		bool IsDistance1Active();
		bool IsDistance2Active();
		bool IsFrequencyActive();
		bool IsVelocityActive();
		bool IsAmplitudeActive();
		/// <summary>
		/// Combined check for amplitude or amplitude 1; amplitude 2 has its own check.
		/// </summary>
		bool IsAmplitudeOrAmplitude1Active();
		bool IsAmplitude2Active();
		bool IsSsc1Active();
		bool IsSsc1SignalLevelActive();
		bool IsSsc1QualityActive();
		bool IsSsc2Active();
		bool IsSsc3Active();
		bool IsSsc4Active();
		bool IsQualityValueActive();
		bool IsIntensityValueActive();
		bool IsAttenuationValueActive();
		bool IsProcessValueActive();
		bool IsMinProcessValueActive();
		bool IsMaxProcessValueActive();
		bool IsPeakPeakProcessValueActive();
		bool IsSampleAndHoldProcessValueActive();
		bool IsSampleAndHoldDeltaProcessValueActive();
		bool IsPressureActive();
		bool IsProcessTemperatureActive();
	}
}
