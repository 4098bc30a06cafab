/*
 * Builds a calculated text parameter, deriving directly from DeviceParameterBuilder because text
 * has no numeric base builder. Sources are recorded as type lookups during configuration.
 * AddSourceParametersAfterBuild then resolves them in the filled container and attaches them to
 * the built CalculatedStringParameter, or to its decorator, in recorded order. The delegates that
 * compute and write the value are not set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a CalculatedStringParameter wrapped into TBuilderOf; its source parameters are recorded
    /// by type and looked up in the container only after the build.
    /// </summary>
    public class CalculatedStringParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>, ICanAddSourceParameterTypes, ICanAddSourceParametersAfterBuild
        where TBuilderOf : IDeviceParameter
    {
        #region Members

        /// <summary>
        /// Kept as delegates so that resolving the sources waits until the container is complete.
        /// </summary>
        private readonly List<Func<IParameterContainer, IDeviceParameter>> _sourceParameterGetters =
            new List<Func<IParameterContainer, IDeviceParameter>>();

        #endregion

        #region Methods

        public void AddSourceParameterType<TParameter>() where TParameter : IDeviceParameter
        {
            // The same type recorded twice gives two lookups and two attach calls.
            _sourceParameterGetters.Add(x => x.GetParameter<TParameter>());
        }

        /// <summary>
        /// Must run after the build, once the container holds the sources.
        /// </summary>
        public void AddSourceParametersAfterBuild(IParameterContainer parameterContainer)
        {
            // Calling this before Build, while _builtParameter is still null, or for a parameter
            // without IHaveSourceParameters, does nothing.
            if (!(_builtParameter is IHaveSourceParameters parameterWithSourceParameters))
            {
                return;
            }

            // Because Select is lazy, each source is attached as soon as it is looked up; a
            // failing lookup stops the loop after the earlier ones.
            foreach (IDeviceParameter sourceParameter in _sourceParameterGetters.Select(func => func.Invoke(parameterContainer)))
            {
                // A missing source throws NullReferenceException naming sourceParameter.
                parameterWithSourceParameters.AddSourceParameter(sourceParameter ?? throw new NullReferenceException(nameof(sourceParameter)));
            }
        }

        protected override IDeviceParameter CreateBaseParameter()
        {
            // CalcValueFunc, WriteValueAction and CalcMaxLengthFunc start out null: reads give
            // null, writes are dropped and the length is unbounded.
            return new CalculatedStringParameter();
        }

        #endregion
    }
}
