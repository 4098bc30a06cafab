/*
 * Pairs a product key with the date on which it expires.
 */
using System;

namespace Ralrarex.Backend.Contracts
{
    public class ExtensionInfo
    {
        public string ProductKey { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
