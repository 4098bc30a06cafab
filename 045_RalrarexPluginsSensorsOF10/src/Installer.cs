/*
 * Registers everything the OF10 sensor plugin needs into the Autofac container builder. It adds
 * the shared sensor services, the plugin itself, the device model type provider, the texts and the
 * help tip storage, then five group content view models. Each group view model is tied to the
 * document view model types it belongs to through an "associatedDocTypes" parameter.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.OF10
{
    public class Installer : SensorPluginInstaller
    {
        //---------------------------------------------------------------------

        protected override void Load(ContainerBuilder builder)
        {
            //---------------------------------------------------------------------

            RegisterSensorCommons(builder);

            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<OF10DeviceModelTypeProvider>(builder);
            RegisterPluginTexts<OF10PluginTexts>(builder);

			RegisterHelpTipStorage(builder);

			// Group content view models --------------------

			RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
				"associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) });

			// The switch counts and states groups attach to the generic device document for OF10
			// models, while the quality and MDC groups attach to data-acquisition documents.
			RegisterGroupContentViewModelFor<SwitchCountsGroupViewModel>(builder,
				"associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OF10DeviceModelBase>) });

			RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
				"associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OF10DeviceModelBase>) });

			RegisterGroupContentViewModelFor<QualityGroupViewModel>(builder,
				"associatedDocTypes", new[] { typeof(Docs.Bases.DataAcquisitionDocViewModelBase) });

			// This one goes straight to Autofac and also passes sortingIndex 0. Autofac matches
			// both named parameters to MdcGroupViewModel constructor parameters by name, so
			// renaming either one breaks resolution.
			builder.RegisterType<MdcGroupViewModel>().As<Ralrarex.Common.PluginInterfaces.IGroupContentViewModel>()
				   .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.DataAcquisitionDocViewModelBase) })
				   .WithParameter("sortingIndex", 0);
		}
    }
}
