/*
 * Link contract with id, address and name, plus a settable string-keyed dictionary whose values
 * may be of any type.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Services.LinkService.Properties;

namespace Ralrarex.Common.Services.LinkService
{
    public interface ILink
    {
        string Id { get; }
        Uri Address { get; }
        string Name { get; }
        Dictionary<string, object> Properties { get; set; }
    }
}
