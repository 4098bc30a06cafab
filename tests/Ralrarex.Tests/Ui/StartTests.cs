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
using Ralrarex.Common.PluginInterfaces.Pages;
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
        /// sources), the IODD standard units (no definitions file stands in the tree; the
        /// importer and the dashboard's signal metadata factory are handed none) and the IODD update tracking (the sensor factory is handed none).
        /// </summary>
        private static readonly string[] StaysOut =
        {
            "ExtensionOverviewViewModel(IExtensionService extensionService)",
            "IoddImporter(IIoddStandardUnits ioddStandardUnits)",
            "SignalMetaDataFactory(IIoddStandardUnits ioddStandardUnits)",
            "IoLinkMasterFactory(IIoddUpdateManager ioddUpdateManager)"
        };

        internal static IContainer BuildContainer(AppSettings appSettings = null, params PluginInstaller[] moreInstallers)
        {
            return ContainerConfiguration.Build(new DefaultPathConfiguration(), appSettings ?? AppSettings.Instance, InstallersLoadingHere().Concat(moreInstallers));
        }

        /// <summary>
        /// The start's installers but those that load only with WPF (an installer that names a type
        /// holding a WPF value).
        /// </summary>
        internal static IEnumerable<PluginInstaller> InstallersLoadingHere()
        {
            return ContainerConfiguration.CreatePluginInstallers().Where(installer =>
            {
                try
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.PrepareMethod(installer.GetType()
                        .GetMethod("Load", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.MethodHandle);
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
            }).ToList();
        }

        [Fact]
        public void ContainerHoldsEveryPluginAndResolvesTheShellAndEachPage()
        {
            using var container = BuildContainer();

            var plugins = container.Resolve<IEnumerable<IPlugin>>().Select(p => p.GetType().Assembly).ToList();
            foreach (var assembly in InstallersLoadingHere().Select(i => i.GetType().Assembly)
                         .Where(a => LoadableTypes(a).Any(t => t.IsClass && typeof(IPlugin).IsAssignableFrom(t))))
            {
                Assert.Contains(assembly, plugins);
            }

            Assert.NotEmpty(container.Resolve<IEnumerable<IDeviceFactory>>());
            Assert.Equal(LoadableTypes(typeof(IShell).Assembly).Any(t => t.IsClass && typeof(IShell).IsAssignableFrom(t)), container.IsRegistered<IShell>());
            Assert.NotEmpty(container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IPage))));
            // The container subscribes the history the notification pane lists to what is notified.
            var history = container.Resolve<INotificationHistory>();
            container.Resolve<INotificationService>().NotifyInfo("Sensor found", null);
            Assert.Contains(history.Items, n => n.Text == "Sensor found");

            // Every component the program registers, the shell, the main screen and the pages among
            // them, can be built from what the container holds (the WPF objects, the pages' icons
            // among them, are not built here: each constructor's parameters are checked instead), the
            // groups the plugins' group sources add among them.
            container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IGroupContentViewModel)));
            var missing = container.ComponentRegistry.Registrations
                .Select(r => r.Activator).OfType<ReflectionActivator>()
                .SelectMany(a => MissingParameters(container, a))
                .Except(StaysOut)
                .ToList();
            Assert.True(missing.Count == 0, string.Join(", ", missing));
        }

        [Fact]
        public void StartsContainerBuildsEveryDeviceServiceAModelAttachesAndHoldsEveryPluginGroup()
        {
            // Not disposed: a built service of R600V throws on Dispose until a J1939 device is assigned to it.
            var container = BuildContainer();
            var assemblies = InstallersLoadingHere().Select(i => i.GetType().Assembly).Append(typeof(IStartableComponent).Assembly).Distinct().ToList();

            // A model attaches a service by its static GetBuilder; the builder takes it from the container.
            var builders = assemblies.SelectMany(LoadableTypes)
                .Where(t => typeof(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.IDeviceService).IsAssignableFrom(t))
                .Select(t => t.GetMethod("GetBuilder", Type.EmptyTypes)).Where(m => m is { IsStatic: true })
                .Select(m => (Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders.IDeviceServiceBuilder)m.Invoke(null, null)).ToList();
            Assert.NotEmpty(builders);
            Assert.All(builders, builder => Assert.NotNull(builder.Build(container)));

            // Every group of a sensor plugin comes in, through its installer or the plugin's group source.
            var groups = container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IGroupContentViewModel))).Select(r => r.Activator.LimitType).ToHashSet();
            var missing = InstallersLoadingHere().OfType<SensorPluginInstaller>().SelectMany(i => LoadableTypes(i.GetType().Assembly))
                .Where(t => t is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false } && typeof(IGroupContentViewModel).IsAssignableFrom(t) && !groups.Contains(t))
                .Select(t => t.FullName).ToList();
            Assert.True(missing.Count == 0, string.Join(", ", missing));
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
            // The settings hash is salted with a salt the sources do not hold: no hash of any settings file can be made.
            Assert.Null(Ralrarex.Common.Utils.HashCalculator.GetHashString("{}", Ralrarex.Ui.Constants.ConfigHashSalt));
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
        /// The values a registration hands in by name (WithParameter).
        /// </summary>
        internal static IEnumerable<NamedParameter> HandedIn(ReflectionActivator activator)
        {
            return ((IEnumerable<Parameter>)typeof(ReflectionActivator)
                    .GetField("_defaultParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?
                    .GetValue(activator) ?? Enumerable.Empty<Parameter>())
                .OfType<NamedParameter>();
        }

        /// <summary>
        /// The parameters of the type's fullest constructor that the container cannot give.
        /// </summary>
        private static IEnumerable<string> MissingParameters(IContainer container, ReflectionActivator activator)
        {
            // The values a registration hands in by name (WithParameter) need no registration.
            var handedIn = HandedIn(activator).Select(p => p.Name).ToHashSet();
            var type = activator.LimitType;
            if (type.Assembly.GetName().Name?.StartsWith("Ralrarex") != true)
            {
                return Enumerable.Empty<string>();
            }

            var missing = type.GetConstructors()
                .Select(c => c.GetParameters().Where(p => !p.HasDefaultValue && !handedIn.Contains(p.Name) && !CanResolve(container, p.ParameterType))
                    .Select(p => $"{type.Name}({p.ParameterType.Name} {p.Name})").ToList())
                .OrderBy(m => m.Count).FirstOrDefault();
            return missing ?? Enumerable.Empty<string>();
        }

        private static bool CanResolve(IContainer container, Type type)
        {
            // Collections, settings, values, functions and enum values (a group's switching channel)
            // that the registrations hand in.
            if (type.IsGenericType && type.GetGenericTypeDefinition() is var definition && definition == typeof(Lazy<>))
            {
                return CanResolve(container, type.GetGenericArguments()[0]);
            }

            return type.IsArray || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(TimeSpan) || typeof(Delegate).IsAssignableFrom(type)
                   || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) || container.IsRegistered(type);
        }
    }
}
