using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Autofac;
using Caliburn.Micro;
using Level = log4net.Core.Level;
using Ralrarex.Common.App;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Ui.Registrations;
using Ralrarex.Ui.ViewModels;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui;

/// <summary>
/// The program's start: sets up logging and paths, builds the container that Caliburn's IoC answers
/// from, loads the plugins, starts every startable component, shows the shell and closes (or
/// restarts) the program when asked to.
/// </summary>
public class AppBootstrapper : BootstrapperBase, IHandle<RequestShutdownEvent>
{
    private static readonly ILogger Logger = Logger<AppBootstrapper>.Create();
    private IContainer _container;

    public AppBootstrapper()
    {
        Initialize();
    }

    public async Task HandleAsync(RequestShutdownEvent message, CancellationToken cancellationToken)
    {
        Logger.Info(message.Restart ? "Restart requested." : "Shutdown requested.");
        if (message.Restart && Environment.ProcessPath != null)
        {
            Process.Start(new ProcessStartInfo(Environment.ProcessPath) { UseShellExecute = false });
        }

        await Execute.OnUIThreadAsync(() =>
        {
            Application.Shutdown();
            return Task.CompletedTask;
        });
    }

    protected override void Configure()
    {
        var pathConfiguration = new DefaultPathConfiguration();
        Directory.CreateDirectory(pathConfiguration.LogPath);
        LogConfiguration.Configure(Level.Info, "'log-'yyyyMMdd'.xlog'", string.Empty);
        Logger.Info("Program started.");

        _container = ContainerConfiguration.Build(pathConfiguration, AppSettings.Instance);
        _container.Resolve<IEventAggregator>().SubscribeOnUIThread(this);
    }

    /// <summary>
    /// Views are looked up in the program and in Ralrarex.Visuals; the plugins add their own.
    /// </summary>
    protected override IEnumerable<Assembly> SelectAssemblies()
    {
        return new[] { GetType().Assembly, typeof(DialogViewModel).Assembly };
    }

    protected override object GetInstance(Type service, string key)
    {
        return string.IsNullOrEmpty(key) ? _container.Resolve(service) : _container.ResolveKeyed(key, service);
    }

    protected override IEnumerable<object> GetAllInstances(Type service)
    {
        return (IEnumerable<object>)_container.Resolve(typeof(IEnumerable<>).MakeGenericType(service));
    }

    protected override void BuildUp(object instance)
    {
        _container.InjectProperties(instance);
    }

    protected override async void OnStartup(object sender, StartupEventArgs e)
    {
        LoadPlugins();

        foreach (var startableComponent in _container.Resolve<IEnumerable<IStartableComponent>>())
        {
            await startableComponent.Start();
        }

        await DisplayRootViewForAsync(typeof(IShell));
    }

    /// <summary>
    /// Makes the plugins (each adds its assembly to Caliburn's AssemblySource), puts their resources
    /// among the program's, tells them they are loaded and initializes their modules.
    /// </summary>
    private void LoadPlugins()
    {
        var plugins = _container.Resolve<IEnumerable<IPlugin>>().ToList();
        foreach (var resources in _container.Resolve<IEnumerable<IResourceProvider>>().SelectMany(p => p.GetResources()).OfType<ResourceDictionary>())
        {
            Application.Resources.MergedDictionaries.Add(resources);
        }

        foreach (var plugin in plugins)
        {
            plugin.OnLoaded();
        }

        foreach (var module in _container.Resolve<ComponentManager>().ActiveModules)
        {
            module.OnInitialize();
            module.OnInitializeItemSelector();
            module.OnInitialized();
        }
    }

    protected override void OnExit(object sender, EventArgs e)
    {
        Logger.Info("Program closed.");
        _container?.Dispose();
    }

    /// <summary>
    /// An error nothing caught is logged and offered to the support as a feedback ticket.
    /// </summary>
    protected override async void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        Logger.Error(e.Exception, "Unhandled exception");
        e.Handled = true;
        var feedbackDialog = _container.Resolve<UserFeedbackDialogViewModel>();
        feedbackDialog.InitWithException(e.Exception);
        await _container.Resolve<IWindowManager>().ShowDialogAsync(new DialogViewModel("Unexpected error", feedbackDialog, DialogSize.Large, DefaultButtons.Cancel));
    }
}
