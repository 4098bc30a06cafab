/*
 * Reports whether an extension is activated and raises ExtensionsChanged for subscribers.
 */
using System;
using Ralrarex.Common.Extensions;

namespace Ralrarex.Common.Services.Extension
{
    public interface IExtensionService
    {
        event EventHandler ExtensionsChanged;

        bool IsActivated(IExtension extension);
    }
}
