using System.IO;
using System.Linq;
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Utils.Associate;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// Base of a sensor plugin's Autofac module: the registrations every sensor plugin makes, in
    /// the form its Load calls them.
    /// </summary>
    public abstract class SensorPluginInstaller : PluginInstaller
    {
        /// <summary>
        /// The pages, documents and groups of the plugin's assembly, one instance each (the groups
        /// its Load registers itself with their values are left to those registrations).
        /// </summary>
        protected void RegisterSensorCommons(ContainerBuilder builder)
        {
            builder.RegisterAssemblyTypes(GetType().Assembly)
                .Where(t => !t.IsAbstract && typeof(IPage).IsAssignableFrom(t))
                .As<IPage>()
                .SingleInstance();

            builder.RegisterAssemblyTypes(GetType().Assembly)
                .Where(t => !t.IsAbstract && typeof(IDocViewModel).IsAssignableFrom(t))
                .As<IDocViewModel>()
                .SingleInstance();
            builder.RegisterSource(new SensorPluginGroupSource(GetType().Assembly));
        }

        /// <summary>
        /// The plugin's main class, left out while the user has switched the plugin off.
        /// </summary>
        protected void RegisterSensorPlugin<TPlugin>(ContainerBuilder builder)
        {
            builder.RegisterType<TPlugin>()
                .OnlyIf(IsActive<TPlugin>)
                .AsImplementedInterfaces()
                .SingleInstance();
        }

        protected void RegisterDeviceModelTypeProvider<TProvider>(ContainerBuilder builder)
        {
            builder.RegisterType<TProvider>().AsImplementedInterfaces().SingleInstance();
        }

        protected void RegisterPluginTexts<TTexts>(ContainerBuilder builder)
        {
            builder.RegisterType<TTexts>().AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// The plugin's help tips, in "{plugin folder}/Sensors/{id}/Help/Tooltips". The id is by
        /// default the last part of the installer's namespace, e.g. "Conductivity".
        /// </summary>
        protected void RegisterHelpTipStorage(ContainerBuilder builder, string id = null)
        {
            id ??= GetType().Namespace?.Split('.').Last();
            builder.RegisterType<HelpTipStorage>()
                .As<IHelpTipStorage>()
                .WithParameter("id", id)
                .WithParameter("path", Path.Combine(PathConfiguration.PluginFolder, "Sensors", id, "Help", "Tooltips"))
                .SingleInstance();
        }

        /// <summary>
        /// A group with the given constructor parameters, e.g. ("associatedDocTypes", new[] { typeof(SomeDoc) }).
        /// </summary>
        protected void RegisterGroupContentViewModelFor<TGroup>(ContainerBuilder builder, string parameterName, object parameterValue)
        {
            RegisterGroupContentViewModelFor<TGroup>(builder, (parameterName, parameterValue));
        }

        protected void RegisterGroupContentViewModelFor<TGroup>(ContainerBuilder builder, params (string Name, object Value)[] parameters)
        {
            builder.RegisterType<TGroup>()
                .As<IGroupContentViewModel>()
                .WithParameters(parameters.Select(p => new NamedParameter(p.Name, p.Value)))
                .SingleInstance();
        }

        /// <summary>
        /// A group shown beside the documents of type TDoc.
        /// </summary>
        protected void RegisterGroupContentViewModelWithDocDependency<TGroup, TDoc>(ContainerBuilder builder)
        {
            builder.RegisterType<TGroup>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDoc<TDoc>())
                .SingleInstance();
        }
    }
}
