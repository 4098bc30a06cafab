// Stands in for Caliburn.Micro's BootstrapperBase (platform package Caliburn.Micro, not served here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// Starts a Caliburn application: Initialize sets the WPF platform provider, fills AssemblySource
    /// from SelectAssemblies, hands IoC the container's GetInstance/GetAllInstances/BuildUp, runs
    /// Configure and hooks the application's start, exit and unhandled exceptions.
    /// </summary>
    public abstract class BootstrapperBase
    {
        private bool _isInitialized;

        protected Application Application { get; private set; }

        public void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            PlatformProvider.Current = new XamlPlatformProvider();
            Application = Application.Current;

            foreach (var assembly in SelectAssemblies().Where(a => !AssemblySource.Instance.Contains(a)))
            {
                AssemblySource.Instance.Add(assembly);
            }

            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;

            if (Application != null)
            {
                Application.Startup += OnStartup;
                Application.Exit += OnExit;
                Application.DispatcherUnhandledException += OnUnhandledException;
            }

            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Shows the view model of the given type, taken from IoC, as the main window.
        /// </summary>
        protected Task DisplayRootViewForAsync(Type viewModelType, IDictionary<string, object> settings = null)
        {
            var windowManager = IoC.Get<IWindowManager>();
            return windowManager.ShowWindowAsync(IoC.GetInstance(viewModelType, null), null, settings);
        }
    }
}
