/*
 * Answers a security-access seed by looking up the password mapped to the requested level and
 * passing it with the seed to KeyCalculator.CalculateKey.
 */
using Lorsavo.Sdl.SdlClientLibrary.Security;
using System.Collections.Generic;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public class SecurityAccessHandler : ISecurityAccessHandler
    {
        private readonly Dictionary<byte, string> _levelPasswordMap;

        public SecurityAccessHandler(Dictionary<byte, string> levelPasswordMap)
        {
            _levelPasswordMap = levelPasswordMap;
        }

        public byte[] RequestKey(byte[] seed, byte level)
        {
            // A level missing from the map makes the dictionary indexer throw
            // KeyNotFoundException.
            return KeyCalculator.CalculateKey(_levelPasswordMap[level], seed);
        }
    }
}
