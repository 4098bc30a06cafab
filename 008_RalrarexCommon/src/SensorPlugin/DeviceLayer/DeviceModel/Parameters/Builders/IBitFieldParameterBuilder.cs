/*
 * Declares the builder for bit field parameters. Its base list matches IDeviceParameterBuilder
 * exactly, so per-bit text is its only addition.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
	public interface IBitFieldParameterBuilder : IDeviceParameterBuilder, IDeviceModelPropertyBuilder<IDeviceParameter>, IHaveTitle, IHaveWriteOptions, ICanAddDependentParameterTypes, 
	    ICanAddDependentHistogramBinIntervalsTypes, ICanAddDependentParametersAfterBuild, ICanAddDependentHistogramBinIntervalsAfterBuild, IHaveVariableDecoratorFactory
	{
		/// <summary>
		/// Text is keyed by bit index; as the name states, a repeated index overwrites the earlier
		/// description.
		/// </summary>
		void AddOrReplaceBitDescription(int bitIndex, string description);
	}
}
