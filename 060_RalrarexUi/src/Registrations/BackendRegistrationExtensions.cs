/*
 * Registers with Autofac the HTTP plumbing that every backend client uses. A single
 * IHttpClientFactory singleton is built from a separate ServiceCollection holding two named
 * clients: "Backend", which carries the app metadata headers and a user agent, and "Ping", which
 * has a 5-second timeout. Both named clients use a handler that sends default credentials to the
 * proxy. The client classes never receive an HttpClient directly; each gets a
 * Func<Task<HttpClient>> that creates a fresh named client per call and, for backend calls, takes
 * the base address from IBackendResolver at that moment. The BackendClient delegate also attaches
 * a bearer token and fails when none is available.
 */
using Autofac;
using Autofac.Core;
using Ralrarex.Backend.Client;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services;
using Microsoft.Extensions.DependencyInjection;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Ralrarex.Ui.Registrations;

public static class BackendRegistrationExtensions
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger.Create(nameof(BackendRegistrationExtensions));
    private const string BackendClientName = "Backend";
    private const string PingClientName = "Ping";

    public static void ConfigureBackend(this ContainerBuilder builder)
    {
        // Built once when ConfigureBackend runs, not per request; every "Backend" client later
        // sends these values as default headers, and the version comes from the executing
        // assembly.
        var clientMetaData = new ClientMetadata
        {
            ApplicationSecret = Constants.ApplicationSecret,
            ApplicationVariant = AppSettings.Instance.GetAppSetting("FeatureConfiguration"),
            ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version!.ToString(),
            SystemId = new DefaultSystemIdGenerator().GetSystemId(),
        };

        // Because of SingleInstance this lambda runs on first resolve only, so both named clients
        // are configured into one shared factory taken from the private service provider.
        builder.Register(context =>
            {
                var serviceCollection = new ServiceCollection();
                ConfigurePingClient(serviceCollection);
                ConfigureBackendClient(serviceCollection, clientMetaData);

                return serviceCollection.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
            }).As<IHttpClientFactory>()
            .SingleInstance();

        // The constructor parameter named "httpClientFactory" receives the delegate below rather
        // than the factory; clients from this delegate carry no Authorization header.
        builder.RegisterType<RegistrationClient>()
            .As<IRegistrationClient, IAccountCheckClient>()
            .WithParameter((pi, _) => pi.Name == "httpClientFactory",
                (info, context) =>
                {
                    // Resolved once when the singleton is built and captured, so every later
                    // delegate call reuses the same factory and resolver.
                    var httpClientFactory = context.Resolve<IHttpClientFactory>();
                    var backendResolver = context.Resolve<IBackendResolver>();

                    return new Func<Task<HttpClient>>(() =>
                    {
                        var httpClient = httpClientFactory.CreateClient(BackendClientName);
                        httpClient.BaseAddress = BackendUri(backendResolver.GetBackendUri());

                        return Task.FromResult(httpClient);
                    });
                })
            .SingleInstance();

        // One BackendClient instance serves all eight interfaces, and its temporary folder is
        // IPathConfiguration.TempPath.
        builder.RegisterType<BackendClient>()
            .As<ICatalogClient>()
            .As<IIoddClient>()
            .As<ITicketClient>()
            .As<IUpdateClient>()
            .As<IInquiryClient>()
            .As<IContentClient>()
            .As<IDeleteAccountClient>()
            .As<IExtensionClient>()
            .WithParameter(new ResolvedParameter((pi, _) => pi.Name == "temporaryFolder",
                (info, context) => context.Resolve<IPathConfiguration>().TempPath))
            .WithParameter((pi, _) => pi.Name == "httpClientFactory",
                (info, context) =>
                {
                    var httpClientFactory = context.Resolve<IHttpClientFactory>();
                    var tokenSource = context.Resolve<ITokenSource>();
                    var backendResolver = context.Resolve<IBackendResolver>();

                    return new Func<Task<HttpClient>>(async () =>
                    {
                        // A token is fetched before each client is created; null or empty throws
                        // before any request is sent.
                        var token = await tokenSource.GetTokenAsync();
                        if (string.IsNullOrEmpty(token))
                        {
                            throw new InvalidAccessTokenException("Invalid token provided.");
                        }

                        var httpClient = httpClientFactory.CreateClient(BackendClientName);
                        httpClient.BaseAddress = BackendUri(backendResolver.GetBackendUri());
                        // CreateClient returns a new HttpClient each time, so this header is set
                        // only on the instance handed to the caller.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                        return httpClient;
                    });
                })
            .SingleInstance();

        builder.RegisterType<PingClient>()
            .WithParameter("mainAddress", new Uri(BackendUri(AppSettings.Instance.Get("Backend:DefaultUri")), "api/ping").ToString())
            .WithParameter("fallbackAddresses", new[] { "https://www.microsoft.com", "https://www.google.com" })
            .WithParameter("logAction", new Action<string>(s => Logger.Info($"[BackendClient]\t{s}")))
            .WithParameter((pi, _) => pi.Name == "httpClientFactory",
                (info, context) =>
                {
                    var httpClientFactory = context.Resolve<IHttpClientFactory>();

                    // Ping clients get no metadata headers, token or base address, only the
                    // 5-second timeout from ConfigurePingClient.
                    return new Func<Task<HttpClient>>(() => Task.FromResult(httpClientFactory.CreateClient(PingClientName)));
                })
            .As<IPingClient>()
            .SingleInstance();
    }

    /// <summary>
    /// The backend's base address: a host is reached over https, an address with a scheme as it is.
    /// </summary>
    private static Uri BackendUri(string address)
    {
        var uri = address.Contains("://") ? address : $"https://{address}";
        return new Uri(uri.EndsWith("/") ? uri : uri + "/");
    }

    private static void ConfigurePingClient(IServiceCollection serviceCollection)
    {
        serviceCollection.AddHttpClient(PingClientName, httpClient => { httpClient.Timeout = TimeSpan.FromSeconds(5); })
            .ConfigurePrimaryHttpMessageHandler(CreateHttpClientHandler);
    }

    private static void ConfigureBackendClient(IServiceCollection serviceCollection, ClientMetadata clientMetadata)
    {
        serviceCollection.AddHttpClient(BackendClientName, httpClient =>
            {
                // These four headers are outside the try below, so a value the header collection
                // rejects fails client creation.
                httpClient.DefaultRequestHeaders.Add(Ralrarex.Backend.Contracts.Constants.AppVersionHeader, clientMetadata.ApplicationVersion);
                httpClient.DefaultRequestHeaders.Add(Ralrarex.Backend.Contracts.Constants.AppVariantHeader, clientMetadata.ApplicationVariant);
                httpClient.DefaultRequestHeaders.Add(Ralrarex.Backend.Contracts.Constants.ApplicationSecretHeader, clientMetadata.ApplicationSecret);
                httpClient.DefaultRequestHeaders.Add(Ralrarex.Backend.Contracts.Constants.SystemIdHeader, clientMetadata.SystemId);
                // The user agent is optional. ProductInfoHeaderValue throws FormatException on
                // invalid text, for example an OS description that is not a valid comment. If only
                // the second Add fails, the "RALRAREX" product stays.
                try
                {
                    httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("RALRAREX", clientMetadata.ApplicationVersion ?? ""));
                    httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue($"({RuntimeInformation.OSDescription})"));
                }
                catch
                {
                    // noop
                }
            })
            .ConfigurePrimaryHttpMessageHandler(CreateHttpClientHandler);
    }

    /// <summary>
    /// Called by the factory whenever it builds a primary handler; proxy authentication uses the
    /// current user's default network credentials.
    /// </summary>
    private static HttpClientHandler CreateHttpClientHandler()
    {
        return new HttpClientHandler
        {
            DefaultProxyCredentials = CredentialCache.DefaultCredentials,
        };
    }
}
