/*
 * Tracks which licensed extensions the signed-in user holds. It keeps an encrypted per-user cache
 * file on disk and notifies the user when licenses are added, changed or removed. A user-account
 * event selects the user's cache file, then either refreshes from the backend or, when offline,
 * falls back to the cached list while its expiry date has not passed. The in-memory list answers
 * IsActivated, and ExtensionsChanged fires when the set of product keys differs from before. The
 * cache path is set only by the account event, so reading or writing the cache depends on that
 * event having been handled first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Common.Services.Extension
{
    public class ExtensionService : IExtensionService, IHandle<UserAccountChangedEvent>
    {
        private static readonly ILogger Logger = Logger<ExtensionService>.Create();

        private readonly IExtensionClient _client;
        private readonly IEncryptionHelper _encryptionHelper;
        private readonly IEventAggregator _eventAggregator;
        private readonly IEnumerable<IExtension> _extensions;
        private readonly string _extensionsFolderPath;
        private readonly INetworkStateService _networkStateService;
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Key used both to encrypt user names into cache file names and to encrypt the cache
        /// contents.
        /// </summary>
        private readonly byte[] _encryptionKey = Convert.FromBase64String(Constants.ExtensionServiceKey);
        /// <summary>
        /// Null until a user account event has been handled.
        /// </summary>
        private string? _extensionsPath;
        private IEnumerable<ExtensionInfo> _cachedExtensions = Array.Empty<ExtensionInfo>();

        public ExtensionService(IExtensionClient client,
            ICoreServices coreServices,
            IPathConfiguration pathConfiguration,
            INetworkStateService networkStateService,
            IEncryptionHelper encryptionHelper,
            IEnumerable<IExtension> extensions)
        {
            _client = client;
            _eventAggregator = coreServices.EventAggregator;
            _notificationService = coreServices.NotificationService;
            _networkStateService = networkStateService;
            _encryptionHelper = encryptionHelper;
            _extensions = extensions;
            _extensionsFolderPath = Path.Combine(pathConfiguration.DataPath, "Extensions");
            // Account events arrive on a background thread, so HandleAsync does not run on the UI
            // thread.
            _eventAggregator.SubscribeOnBackgroundThread(this);

            try
            {
                // A failure here is only logged, so the service is still constructed without the
                // folder.
                if (!Directory.Exists(_extensionsFolderPath))
                {
                    Directory.CreateDirectory(_extensionsFolderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Could not create extensions folder.");
            }
        }

        public event EventHandler? ExtensionsChanged;

        /// <summary>
        /// Keys match case-insensitively. A license counts as active only while its expiration is
        /// strictly later than the current local time.
        /// </summary>
        public bool IsActivated(IExtension extension)
        {
            var extensionInfo = _cachedExtensions.FirstOrDefault(e =>
                e.ProductKey.Equals(extension.ProductKey, StringComparison.OrdinalIgnoreCase));
            return extensionInfo != null && extensionInfo.ExpirationDate > DateTime.Now;
        }

        /// <summary>
        /// A null user leaves the cache untouched. The key lists are compared in order, so a
        /// reordering alone also raises ExtensionsChanged.
        /// </summary>
        public async Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
        {
            if (message.User != null)
            {
                var previousExtensions = _cachedExtensions.Select(e => e.ProductKey).ToList();
                UpdateExtensionPath(message.User.Username);
                if (!await _networkStateService.GetIsConnectedToInternet())
                {
                    HandleExtensionsOffline();
                }
                else
                {
                    UpdateExtensionsInCache(await GetExtensionsOnline());
                }

                var newExtensions = _cachedExtensions.Select(e => e.ProductKey).ToList();
                if (!previousExtensions.SequenceEqual(newExtensions))
                {
                    ExtensionsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Cache file names are the user name encrypted to hex plus ".txt". Scanning decrypts each
        /// existing name and compares it case-sensitively with the user name, reusing the first
        /// match. Only when none matches is a new file name built by encrypting the user name.
        /// </summary>
        private void UpdateExtensionPath(string userName)
        {
            //start by checking if the file already exists in another representation
            var extensionFolderDirectory = new DirectoryInfo(_extensionsFolderPath);
            foreach (var filePath in extensionFolderDirectory.EnumerateFiles("*.txt", SearchOption.TopDirectoryOnly))
            {
                var decryptedUserName = _encryptionHelper.DecryptFromHexString(filePath.Name.Replace(".txt", ""), _encryptionKey);
                if (decryptedUserName.Equals(userName))
                {
                    _extensionsPath = filePath.FullName;
                    return;
                }
            }

            _extensionsPath = Path.Combine(_extensionsFolderPath, _encryptionHelper.EncryptToHexString(userName, _encryptionKey) + ".txt");
        }

        private void HandleExtensionsOffline()
        {
            Logger.Warning("No internet connection for ExtensionService, checking cached extensions instead.");
            var cachedExtensions = GetCachedExtensions();
            // This date is the one SetCachedExtensions stamps at 90 days after saving, so offline
            // use works for 90 days after the last successful online refresh.
            if (cachedExtensions.ExpirationDate <= DateTime.Now)
            {
                _cachedExtensions = Array.Empty<ExtensionInfo>();
                _notificationService.NotifyWarning(
                    "Extensions expired",
                    "Your extension information has expired and cannot be verified while offline. Please connect to the internet to update your extensions.",
                    new DisplayOptions(DisplayDuration.For30Seconds),
                    null);
                return;
            }

            _cachedExtensions = cachedExtensions.Extensions;
        }

        private string ExtensionKeyToName(string productKey)
        {
            // Keys are compared with an exact ordinal match here. The extension must also be an
            // IModule with a display name, otherwise the result is an empty string.
            var matchedExtension = _extensions.FirstOrDefault(extesion => extesion.ProductKey == productKey) as IModule;
            if (matchedExtension != null && matchedExtension.ModuleDisplayName != null)
            {
                return matchedExtension.ModuleDisplayName;
            }

            return "";
        }

        private void NotifyLicenseChange(string productKey, string changeType, string message)
        {
            var productName = ExtensionKeyToName(productKey);
            // For example, with changeType "added" and display name "Foo" the title is "Foo
            // license added". Without a name it becomes "Extension license added".
            var title = !productName.IsNullOrEmpty()
                ? productName + " license " + changeType
                : "Extension license " + changeType;
            var options = new DisplayOptions(DisplayDuration.For30Seconds);
            var actionText = new NotificationAction(DisplayExtensions, "Open extensions dialog", true);
            _notificationService.NotifyInfo(
                title, 
                message + " Visit the extensions dialog to inspect your extensions.", 
                options, 
                actionText);
        }

        /// <summary>
        /// If the current extensions are empty, the fetched extensions are cached.
        /// If not empty, match up old and new extensions, notifiy and update the cache as appropriate.
        /// </summary>
        /// <param name="fetchedExtensions">The extensions of the user as fetched from the backend.</param>
        private void UpdateExtensionsInCache(IEnumerable<ExtensionInfo> fetchedExtensions)
        {
            // Matching fetched to cached entries ignores case, but the removal step below uses a
            // case-sensitive Equals. For example, with cached {A, B} and fetched {A with a new
            // expiry, C}, A's expiry is updated ("changed"), C is added ("added"), B is removed
            // ("removed"), and the result is saved. An empty fetch, which GetExtensionsOnline
            // returns on error, marks every cached entry as removed.
            var cachedExtensions = GetCachedExtensions()?.Extensions.ToList() ?? new List<ExtensionInfo>();
            var upToDateExtensions = fetchedExtensions.ToList();
            foreach (var upToDateExtension in upToDateExtensions)
            {
                var matchingCachedExtension = cachedExtensions.FirstOrDefault(x =>
                    x.ProductKey.Equals(upToDateExtension.ProductKey, StringComparison.CurrentCultureIgnoreCase));

                if (matchingCachedExtension == null)
                {
                    cachedExtensions.Add(upToDateExtension);
                    NotifyLicenseChange(
                        upToDateExtension.ProductKey, 
                        "added", 
                        "A new license was assigned to your account.");
                }
                else if (upToDateExtension.ExpirationDate != matchingCachedExtension.ExpirationDate)
                {
                    // Only the expiration date is copied onto the cached entry. Other fields of
                    // the fetched entry are not carried over.
                    matchingCachedExtension.ExpirationDate = upToDateExtension.ExpirationDate;
                    NotifyLicenseChange(
                        upToDateExtension.ProductKey, 
                        "changed", 
                        "License expiration date was updated.");
                }
            }

            var extensionsToRemove = cachedExtensions
                .Where(x => upToDateExtensions.None(y =>
                    x.ProductKey.Equals(y.ProductKey)))
                .ToList();
            
            cachedExtensions.RemoveAll(x => extensionsToRemove.Contains(x));
            foreach (var removedExtension in extensionsToRemove)
            {
                NotifyLicenseChange(
                    removedExtension.ProductKey, 
                    "removed", 
                    "A license was removed from your account.");
            }

            // Saving also resets the cache's 90-day expiry and replaces the in-memory list.
            SetCachedExtensions(cachedExtensions);
        }

        private void DisplayExtensions()
        {
            // The string names the sidebar command the published event asks to invoke. It is the
            // notification action's way of opening the extensions view.
            _eventAggregator.PublishOnCurrentThreadAsync(new InvokeSideBarBottomItemEvent("ExtensionsCommand"));
        }

        private void SetCachedExtensions(IEnumerable<ExtensionInfo> extensions)
        {
            var newExtensions = extensions.ToList();
            // The expiry belongs to the whole collection and is taken from the local clock.
            var cacheValue = new ExtensionCollection { Extensions = newExtensions, ExpirationDate = DateTime.Now.AddDays(90) };
            _encryptionHelper.SaveToFileEncrypted(_extensionsPath, _encryptionKey, cacheValue);
            _cachedExtensions = newExtensions;
        }

        private ExtensionCollection GetCachedExtensions()
        {
            // Reads the file at the current user's path, so it depends on UpdateExtensionPath
            // having run.
            return _encryptionHelper.LoadFromEncryptedFile<ExtensionCollection>(_extensionsPath, _encryptionKey);
        }

        private async Task<IEnumerable<ExtensionInfo>> GetExtensionsOnline()
        {
            try
            {
                // Any backend error is logged and turned into an empty list, so callers never see
                // the exception.
                return await _client.GetExtensions();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error retrieving extensions list.");
            }

            return Array.Empty<ExtensionInfo>();
        }
    }
}
