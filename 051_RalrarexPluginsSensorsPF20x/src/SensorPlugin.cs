namespace Ralrarex.Plugins.Sensors.PF20x
{
    using System.Reflection;

    using Ralrarex.Common.PluginInterfaces.Sensor;

    using Caliburn.Micro;

    /// <inheritdoc />
    public class SensorPlugin : SensorPluginBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorPlugin"/> class.
        /// </summary>
        public SensorPlugin()
        {
            // ReSharper disable once RedundantCast
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        #endregion

        #region Public Properties

        /// <inheritdoc />
        public override string PluginUniqueName => "PF20x Plugin";

        /// <inheritdoc />
        public override string PluginDisplayName => "PF20x Plugin";

        /// <inheritdoc />
        public override int PluginMajorVersion => 1;

        /// <inheritdoc />
        public override int PluginMinorVersion => 0;

        #endregion
    }
}
