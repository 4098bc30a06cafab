/*
 * Sends jobs from the container to a backend running on a per-test temporary folder.
 * StartWithBackend writes a settings file that points at the backend's address before AppSettings
 * reads the folder, so the container reaches that backend. xUnit creates a new instance for every
 * test, so each test gets its own folder, backend and container and begins signed in. Dispose
 * releases them in reverse order: the container, then the backend, then the folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using Caliburn.Micro;
using Ralrarex.Backend.Contracts;
using Ralrarex.Backend.StandIn;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Services.UserFeedback;
using Ralrarex.Common.UserManagement;
using Ralrarex.Identity.StandIn;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.Models;
using Ralrarex.Ui.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Ui
{
    /// <summary>
    /// The jobs that reach the backend, through the program's backend registration, at the
    /// address its settings give (the backend stand-in on 127.0.0.1), signed in with the stand-in.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class BackendJobsTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps instances from sharing files.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ralrarex-ui-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly BackendStandIn _backend;
        private readonly IContainer _container;

        public BackendJobsTests()
        {
            (_backend, _container) = StartWithBackend(_folder);
            // A constructor cannot await, so the login is waited on synchronously and every test
            // starts signed in.
            _container.Resolve<IUserManagement>().Login(LocalIdentityProvider.LocalClientId).Wait();
        }

        /// <summary>
        /// The backend stand-in on the folder's backend data and the start's container on the
        /// folder's settings, which point at the stand-in.
        /// </summary>
        internal static (BackendStandIn Backend, IContainer Container) StartWithBackend(string folder)
        {
            var backend = new BackendStandIn(Path.Combine(folder, "backend"));
            // "Standard" here selects the update file named update_Standard.txt that
            // SoftwareInfoAsksTheBackendForAnUpdate writes.
            File.WriteAllText(Path.Combine(folder, AppSettings.FileName), JsonConvert.SerializeObject(new
            {
                FeatureConfiguration = "Standard",
                Backend = new { DefaultUri = backend.Address }
            }));
            // AppSettings is created only after the file exists, so it reads the backend address
            // from it.
            return (backend, StartTests.BuildContainer(new AppSettings(folder)));
        }

        public void Dispose()
        {
            _container.Dispose();
            _backend.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task SoftwareInfoAsksTheBackendForAnUpdate()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "backend", "update"));
            // The first line holds the version that UpdateInfoText is expected to quote.
            File.WriteAllText(Path.Combine(_folder, "backend", "update", "update_Standard.txt"), "99.1.0\nhttps://downloads.example/setup.exe\n");
            var toggles = Path.Combine(AppContext.BaseDirectory, AppSettings.FeatureToggleFileName);
            // The toggle file sits beside the test binaries, where every test in the collection
            // would see it, which is why the finally block deletes it.
            File.WriteAllText(toggles, "FeatureToggle.SoftwareUpdateFeature=true");
            try
            {
                // As the container builds it, with core services that have no window manager (a WPF
                // object): the check opens no window.
                var coreServices = new CoreServices(null, _container.Resolve<IFeatureToggles>(), null, _container.Resolve<IEventAggregator>(),
                    _container.Resolve<INameService>(), _container.Resolve<INotificationService>(), _container.Resolve<IConfigurationService>());
                var softwareInfo = new SoftwareInfoViewModel(_container.Resolve<ISoftwareInfo>(), _container.Resolve<IUpdateService>(), coreServices,
                    _container.Resolve<IBackendResolver>(), _container.Resolve<IPathConfiguration>(), _container.Resolve<IProcessRunner>());
                // Activation runs the update check against the backend.
                await softwareInfo.Activate();

                Assert.True(softwareInfo.ShowUpdateAvailableIcon);
                Assert.Equal("A newer version [99.1.0] is available.", softwareInfo.UpdateInfoText);
            }
            finally
            {
                File.Delete(toggles);
            }
        }

        [Fact]
        public async Task FeedbackTicketIsSentWithItsLogFile()
        {
            // The ticket folder as the feedback dialog makes it: the ticket and today's log file.
            var paths = new DefaultPathConfiguration();
            // The ticket folder has a GUID name and sits under the test folder, so Dispose removes
            // it.
            var ticket = Directory.CreateDirectory(Path.Combine(_folder, Guid.NewGuid().ToString()));
            File.WriteAllText(Path.Combine(ticket.FullName, "ticket.json"), "{\"Subject\":\"Sensor not found\"}");
            File.WriteAllText(Path.Combine(ticket.FullName, "logfile.xlog"), "<log>port 2 silent</log>");

            var id = await _container.Resolve<IUserFeedbackService>().Submit(ticket);

            // The backend stores a submission under tickets/<returned id>, and Single requires
            // exactly one received file there.
            var received = Directory.GetFiles(Path.Combine(_folder, "backend", "tickets", id.ToString())).Single();
            using var zip = ZipFile.OpenRead(received);
            using var log = new StreamReader(zip.GetEntry("logfile.xlog")!.Open());
            Assert.Equal("<log>port 2 silent</log>", log.ReadToEnd());
            Assert.NotNull(zip.GetEntry("ticket.json"));
            // The zip built in the temp path, named after the ticket folder, no longer exists
            // after submission.
            Assert.False(File.Exists(Path.Combine(paths.TempPath, ticket.Name + ".zip")));
        }
    }
}
