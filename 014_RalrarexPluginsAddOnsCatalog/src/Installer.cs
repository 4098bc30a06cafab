/*
 * Registers the catalog add-on's components with Autofac. The plugin class and the catalog module
 * are registered only when IsActive<CatalogPlugin> holds, while the catalog services are always
 * registered as shared single instances. View models and pages are found by scanning this assembly
 * for types that implement an interface with a matching name.
 */
using System.IO;
using System.Linq;
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.Mail;

namespace Ralrarex.Plugins.AddOns.Catalog;

public class Installer : Common.App.PluginInstaller
{
    protected override void Load(ContainerBuilder builder)
    {
        // Products folder below the configured assets folder, handed to CatalogManager as its
        // catalogPath constructor argument.
        string catalogPath = Path.Combine(PathConfiguration.AssetsFolder, @"Catalog\Products");

        //////////////////////////////////////////////////////////////////////
        // PLUGIN MAIN CLASS
        //////////////////////////////////////////////////////////////////////
        builder
            .RegisterType<CatalogPlugin>()
            .OnlyIf(IsActive<CatalogPlugin>) // Required license profile
            .AsImplementedInterfaces()
            .SingleInstance();

        // One instance serves both as the catalog manager and as a startable component.
        builder
            .RegisterType<CatalogManager>()
            .WithParameter("catalogPath", catalogPath)
            .As<ICatalogManager>()
            .As<Common.App.IStartableComponent>()
            .SingleInstance();

        builder
            .RegisterType<CatalogRestorer>()
            .As<Common.DefaultData.IDataRestorer>()
            .SingleInstance();

        builder
            .RegisterType<FeatureBuilder>()
            .As<IFeatureBuilder>()
            .SingleInstance();

        builder
            .RegisterType<CatalogUpdater>()
            .As<ICatalogUpdater>()
            .SingleInstance();

        // Shared single instance, passed through CatalogModule into ItemSelectorBuilder.
        builder
            .RegisterType<NewCatalogProductsProvider>()
            .As<INewCatalogProductsProvider>()
            .SingleInstance();
        
        //////////////////////////////////////////////////////////////////////
        // MODULE REGISTRATION
        // Registers services and stuff like Ribbon Pages and Side Bar Commands
        //////////////////////////////////////////////////////////////////////
        builder
            .RegisterType<CatalogModule>()
            .OnlyIf(IsActive<CatalogPlugin>) // Required license profile
            .As<IModule>()
            .SingleInstance();

        //////////////////////////////////////////////////////////////////////
        // Controls used by the module
        //////////////////////////////////////////////////////////////////////
        builder
            .RegisterAssemblyTypes(typeof(Installer).Assembly)
            .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IGroupContentViewModel)))
            .As<IGroupContentViewModel>().SingleInstance();

        // Matching compares simple interface names only, so an interface with the same name from
        // another namespace would match as well.
        builder
            .RegisterAssemblyTypes(typeof(Installer).Assembly)
            .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IPage)))
            .As<IPage>().SingleInstance();

        builder
            .RegisterAssemblyTypes(typeof(Installer).Assembly)
            .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDocViewModel)))
            .As<IDocViewModel>().SingleInstance();

        // Without SingleInstance, Autofac's default gives each resolution its own dialog view
        // model.
        builder
            .RegisterType<MailDialogViewModel>()
            .As<IMailDialog>();
    }
}
