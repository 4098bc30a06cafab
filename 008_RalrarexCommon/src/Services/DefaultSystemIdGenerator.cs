using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Services
{
    /// <summary>
    /// Identifies this machine: a hash of its name and of the user's domain, the same on every
    /// start.
    /// </summary>
    public class DefaultSystemIdGenerator : ISystemIdGenerator
    {
        public string GetSystemId()
        {
            return HashCalculator.GetHashString(Environment.MachineName + "\\" + Environment.UserDomainName, string.Empty);
        }
    }
}
