using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable
{
    /// <summary>
    /// Configuration object to configure linearisation table parameter
    /// </summary>
    public class LinearisationTableParameter
    {
        /// <summary>
        /// The input or output table parameter
        /// </summary>
        public INumericParameter Parameter { get; set; }

        /// <summary>
        /// If the parameter should be written using deferred configuration
        /// </summary>
        public bool UseDeferredWrite { get; set; }
    }
}
