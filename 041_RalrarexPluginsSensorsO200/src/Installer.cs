using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.O200
{
    /// <summary>
    /// Class to install the Sensor Plugin including all depending services, in the form of the
    /// other optical sensor plugins' installers: beside the plugin's own groups (which choose their
    /// documents themselves), the generic group of the document they leave empty.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<O200DeviceModelTypeProvider>(builder);
            RegisterPluginTexts<O200PluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Docs.Parametrization.SubDocs.SaveAndRestoreParametersDocViewModel) });
        }
    }
}
