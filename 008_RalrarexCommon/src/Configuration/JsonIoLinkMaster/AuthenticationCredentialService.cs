/*
 * Keeps the user name and password given for each IO-Link master in one MasterCredentials
 * configuration, keyed by master name and serial number. Save reads the whole configuration,
 * replaces that master's entry and writes it back; GetCredentials reads it again on every call.
 * Passwords are stored as base64 of data protected with DPAPI for the current Windows user.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.Configuration.JsonIoLinkMaster
{
    /// <summary>
    /// Keeps the credentials the user gave for the IO-Link masters in the configuration, by master
    /// name and serial number; the password is encrypted for the current Windows user.
    /// </summary>
    public class AuthenticationCredentialService : IAuthenticationCredentialService
    {
        private readonly IConfigurationService _configurationService;

        public AuthenticationCredentialService(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public void Save(IIoLinkMaster ioLinkMaster, string username, string password)
        {
            var credentials = _configurationService.GetConfig<MasterCredentials>();
            // The indexer adds or overwrites, so saving again for the same master replaces its
            // earlier credentials.
            credentials.Entries[Key(ioLinkMaster.MasterInfo.Name, ioLinkMaster.MasterInfo.SerialNumber)] = new MasterCredential
            {
                Username = username,
                Password = password == null ? null : Convert.ToBase64String(
                    ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser))
            };
            _configurationService.SetConfig(credentials);
        }

        public (string username, string password) GetCredentials(string masterName, string serialNumber)
        {
            // With no stored file GetConfig yields an empty dictionary, so an unknown master gives
            // (null, null).
            if (!_configurationService.GetConfig<MasterCredentials>().Entries.TryGetValue(Key(masterName, serialNumber), out var entry))
            {
                return (null, null);
            }

            // Data protected under another Windows account cannot be unprotected here, and
            // Unprotect throws.
            var password = entry.Password == null ? null : Encoding.UTF8.GetString(
                ProtectedData.Unprotect(Convert.FromBase64String(entry.Password), null, DataProtectionScope.CurrentUser));
            return (entry.Username, password);
        }

        public AuthenticationConfiguration LoadConfiguration(string masterName, string serialNumber)
        {
            return new AuthenticationConfiguration();
        }

        /// <summary>
        /// For example, master "M1" with serial "123" gives "M1|123".
        /// </summary>
        private static string Key(string masterName, string serialNumber) => masterName + "|" + serialNumber;

        /// <summary>
        /// The fixed Guid names the configuration file, so stored credentials are found again after
        /// a restart.
        /// </summary>
        [Guid("8C4A2E19-5F7D-4B3A-A0E6-D19B72C5F384")]
        public class MasterCredentials : IConfigurationObject
        {
            public Dictionary<string, MasterCredential> Entries { get; set; } = new Dictionary<string, MasterCredential>();
        }

        public class MasterCredential
        {
            public string Username { get; set; }

            /// <summary>
            /// Encrypted for the current user (base64).
            /// </summary>
            public string Password { get; set; }
        }
    }
}
