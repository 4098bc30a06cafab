using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Core.Activators.Reflection;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.Registrations;
using Ralrarex.Ui.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Ui
{
    /// <summary>
    /// The program's start as the bootstrapper runs it (the container), and the checks the shell
    /// makes at start. The shell itself is a WPF object: its steps are followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class StartTests
    {
        /// <summary>
        /// What the build does not hold: the extension service (it reads a key that is not in the
        /// sources) and the IODD standard units (no definitions file stands in the tree; the
        /// importer is handed none).
        /// </summary>
        private static readonly string[] StaysOut =
        {
            "ExtensionOverviewViewModel(IExtensionService extensionService)",
            "IoddImporter(IIoddStandardUnits ioddStandardUnits)"
        };

        internal static IContainer BuildContainer(AppSettings appSettings = null)
        {
            return ContainerConfiguration.Build(new DefaultPathConfiguration(), appSettings ?? AppSettings.Instance);
        }

        [Fact]
        public void ContainerHoldsEveryPluginAndResolvesTheShellAndEachPage()
        {
            using var container = BuildContainer();

            var plugins = container.Resolve<IEnumerable<IPlugin>>().Select(p => p.GetType().Assembly).ToList();
            // (Elnero's Plugin class does not implement IPlugin, so no plugin of it is listed.)
            foreach (var assembly in ContainerConfiguration.CreatePluginInstallers().Select(i => i.GetType().Assembly)
                         .Where(a => LoadableTypes(a).Any(t => t.IsClass && typeof(IPlugin).IsAssignableFrom(t))))
            {
                Assert.Contains(assembly, plugins);
            }

            Assert.NotEmpty(container.Resolve<IEnumerable<IDeviceFactory>>());
            Assert.Equal(LoadableTypes(typeof(IShell).Assembly).Any(t => t.IsClass && typeof(IShell).IsAssignableFrom(t)), container.IsRegistered<IShell>());

            // Every component the program registers, the shell, the main screen and the pages among
            // them, can be built from what the container holds (the WPF objects are not built here:
            // each constructor's parameters are checked instead; a sensor plugin's device page takes
            // the core services, whose resource manager is WPF's).
            var missing = container.ComponentRegistry.Registrations
                .Select(r => r.Activator).OfType<ReflectionActivator>()
                .SelectMany(a => MissingParameters(container, a.LimitType))
                .Except(StaysOut)
                .ToList();
            Assert.True(missing.Count == 0, string.Join(", ", missing));
        }

        [Fact]
        public void PublishedNotificationIsListedInTheHistory()
        {
            using var container = BuildContainer();
            var history = container.Resolve<INotificationHistory>();

            container.Resolve<INotificationService>().NotifyInfo("Sensor found", "On port 2");

            Assert.Contains(history.Items, n => n.Text == "Sensor found" && n.Details == "On port 2");
        }

        [Fact]
        public void MissingOrPastLicenceDateStopsTheStart()
        {
            const string key = "FeatureToggle." + nameof(LicenseValidUntilFeature) + "=";
            var file = Path.Combine(AppContext.BaseDirectory, AppSettings.FeatureToggleFileName);
            var toggles = new FeatureToggleProvider();
            try
            {
                Assert.False(toggles.IsFeatureEnabled<LicenseValidUntilFeature>());

                File.WriteAllText(file, key + DateTime.Today.AddDays(-1).ToString("d"));
                Assert.False(toggles.IsFeatureEnabled<LicenseValidUntilFeature>());

                File.WriteAllText(file, key + DateTime.Today.ToString("d"));
                Assert.True(toggles.IsFeatureEnabled<LicenseValidUntilFeature>());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ShippedSettingsKeepTheStartChecksInForce()
        {
            var shipped = new AppSettings(Path.Combine(AppContext.BaseDirectory, "Ui"));

            Assert.Null(shipped.GetFeatureToggle(nameof(LicenseValidUntilFeature)));
            Assert.Equal("false", shipped.GetFeatureToggle(nameof(IgnoreDomainFeature)));
            Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, Ralrarex.Ui.Constants.ConfigHashFileName)));
        }

        /// <summary>
        /// The types of the assembly that load without the WPF assemblies.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// The parameters of the type's fullest constructor that the container cannot give.
        /// </summary>
        private static IEnumerable<string> MissingParameters(IContainer container, Type type)
        {
            if (type.Assembly.GetName().Name?.StartsWith("Ralrarex") != true)
            {
                return Enumerable.Empty<string>();
            }

            var missing = type.GetConstructors()
                .Select(c => c.GetParameters().Where(p => !p.HasDefaultValue && !CanResolve(container, p.ParameterType))
                    .Select(p => $"{type.Name}({p.ParameterType.Name} {p.Name})").ToList())
                .OrderBy(m => m.Count).FirstOrDefault();
            return missing ?? Enumerable.Empty<string>();
        }

        private static bool CanResolve(IContainer container, Type type)
        {
            // Collections, settings and functions that the registrations hand in.
            if (type.IsGenericType && type.GetGenericTypeDefinition() is var definition && definition == typeof(Lazy<>))
            {
                return CanResolve(container, type.GetGenericArguments()[0]);
            }

            return type.IsArray || type == typeof(string) || type == typeof(TimeSpan) || typeof(Delegate).IsAssignableFrom(type)
                   || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) || container.IsRegistered(type);
        }
    }
}
