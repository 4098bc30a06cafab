namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Starts the builder of a parameter of the given kind (plugin 056 builds its long parameters
    /// this way).
    /// </summary>
    public static class DeviceParameterBuilders
    {
        public static LongParameterBuilder<TBuilderOf> Long<TBuilderOf>()
            where TBuilderOf : IDeviceParameter
        {
            return new LongParameterBuilder<TBuilderOf>();
        }
    }
}
