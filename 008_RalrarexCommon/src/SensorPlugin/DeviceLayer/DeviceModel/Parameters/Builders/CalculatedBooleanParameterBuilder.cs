/*
 * Builds calculated boolean parameters whose inputs are other parameters looked up by type. Source
 * types are registered as lookup functions before building. Once the parameter exists and a
 * container holding the sources is available, AddSourceParametersAfterBuild resolves each lookup
 * against that container and attaches the results in registration order. Deferring the lookups
 * lets types be registered before the container is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public class CalculatedBooleanParameterBuilder<TBuilderOf> : BoolParameterBuilder<TBuilderOf>, ICanAddSourceParameterTypes, ICanAddSourceParametersAfterBuild
        where TBuilderOf : IDeviceParameter
    {
        #region Members

        private readonly List<Func<IParameterContainer, IDeviceParameter>> _sourceParameterGetters =
            new List<Func<IParameterContainer, IDeviceParameter>>();

        #endregion

        #region Methods

        public void AddSourceParametersAfterBuild(IParameterContainer parameterContainer)
        {
            // If nothing has been built yet, or the built parameter does not accept sources, the
            // call returns without doing anything.
            if (!(_builtParameter is IHaveSourceParameters parameterWithSourceParameters))
            {
                return;
            }

            foreach(IDeviceParameter sourceParameter in _sourceParameterGetters.Select(func => func.Invoke(parameterContainer)))
            {
                // A lookup that returns null ends the loop with an exception, and sources attached
                // before it stay attached.
                if (sourceParameter == null)
                {
                    throw new NullReferenceException(nameof(sourceParameter));
                }

                parameterWithSourceParameters.AddSourceParameter(sourceParameter);
            }
        }

        public void AddSourceParameterType<TParameter>() where TParameter : IDeviceParameter
        {
            _sourceParameterGetters.Add(x => x.GetParameter<TParameter>());
        }

        /// <summary>
        /// Overrides the inherited boolean creation; Id and SubIndex are not passed to this
        /// parameter.
        /// </summary>
        protected override IDeviceParameter CreateBaseParameter()
        {
            return new CalculatedBooleanParameter();
        }

        #endregion
    }
}
