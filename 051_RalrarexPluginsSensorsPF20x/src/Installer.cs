/*
 * Registers the PF20x plugin with the Autofac container. Shared sensor services come first, then
 * the plugin class, the device-model type provider, plugin texts and help-tip storage. Last come
 * two generic group view models, each given an "associatedDocTypes" array. That array ties
 * parameter setup to the save-and-restore document and the states group to device documents for
 * IPF20xDeviceModel.
 */
namespace Ralrarex.Plugins.Sensors.PF20x
{
    #region

    using Autofac;

    using Ralrarex.Common.App;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
    using Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization.SubDocs;

    #endregion

    /// <summary>
    /// Installation Klasse für das PF20x Plugin.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        #region Methods

        /// <summary>
        /// Das Laden des Plugins.
        /// </summary>
        /// <param name="builder">ContainerBuilder builder.</param>
        protected override void Load(ContainerBuilder builder)
        {
            this.RegisterSensorCommons(builder);

            this.RegisterSensorPlugin<SensorPlugin>(builder);

            // The provider registered here decides which concrete PF20x device model type, if any,
            // a given sensor is mapped to.
            this.RegisterDeviceModelTypeProvider<PF20XDeviceModelTypeProvider>(builder);

            this.RegisterPluginTexts<PF20xPluginTexts>(builder);

            this.RegisterHelpTipStorage(builder);

            // Laden allgemeiner Parameter (z.B. immer zu sehende/nutzbare Parameter) aus allgemeinen
            this.RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(
                builder,
                "associatedDocTypes",
                new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            // Laden allgemeiner MessValue Content
            this.RegisterGroupContentViewModelFor<StatesGroupViewModel>(
                builder,
                "associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<IPF20xDeviceModel>) });
        }

        #endregion
    }
}
