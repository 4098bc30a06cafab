/*
 * Replaces ResourceDictionary.Source so that each XAML resource dictionary URI is loaded once and
 * the loaded instance is reused by every SharedResourceDictionary that points at it. A static,
 * lock-guarded cache maps the URI string to a WeakReference. A cached dictionary can therefore be
 * collected once nothing holds it, and it is loaded again on the next request. In designer mode
 * the base Source is used instead. The shared instance is merged in only if the application's
 * resources do not already contain it at any depth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Ralrarex.Common.Logging;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    ///     ResourceDictionary that allows sharing loaded resourcedictionaries so there is no double load of
    ///     the same xaml-resource
    /// </summary>
    public sealed class SharedResourceDictionary : ResourceDictionary
    {
        private static readonly ILogger Logger = Common.Logging.Logger<SharedResourceDictionary>.Create();

        /// <summary>
        /// Evaluated once per process from a throwaway DependencyObject.
        /// </summary>
        private static readonly bool IsInDesignerMode =
            DesignerProperties.GetIsInDesignMode(new DependencyObject());

        /// <summary>
        /// Keyed by Uri.ToString(); the weak references let dictionaries that nothing uses be
        /// garbage collected.
        /// </summary>
        private static readonly Dictionary<string, WeakReference> SharedResources =
            new Dictionary<string, WeakReference>();

        private Uri _sharedSource;

        /// <summary>
        /// Hides the base Source with new. Code that holds this object typed as ResourceDictionary
        /// reaches the base property and bypasses the cache.
        /// </summary>
        public new Uri Source
        {
            get => _sharedSource;
            set
            {
                // The Uri equality operator compares values, so assigning an equal URI again does
                // nothing.
                if (_sharedSource == value)
                {
                    return;
                }

                _sharedSource = value;
                if (IsInDesignerMode)
                {
                    base.Source = value;
                }
                else
                {
                    SharedSourceChanged();
                }
            }
        }

        private void SharedSourceChanged()
        {
            ResourceDictionary rs;
            string key;

            lock (SharedResources)
            {
                WeakReference reference = null;
                key = _sharedSource.ToString();

                if (SharedResources.ContainsKey(key))
                {
                    reference = SharedResources[key];
                }
                else
                {
                    // key doesn't exist => create new entry
                    SharedResources.Add(key, null);
                }

                // A freshly added null placeholder or a collected target both lead to a new load.
                if (reference == null || !reference.IsAlive)
                {
                    string src = _sharedSource.OriginalString;

                    // WORKAROUND: URI is a Pack Site of Origin
                    // we need to remove that part in order to use LoadComponent
                    if (src.StartsWith("pack://application:,,,"))
                    {
                        src = src.Substring(22);
                    }

                    rs = (ResourceDictionary)Application.LoadComponent(new Uri(src, UriKind.Relative));
                    reference = new WeakReference(rs);
                }
                else
                {
                    // If the target is gone by the time it is read, rs becomes null; the null
                    // branch below covers that case.
                    rs = (ResourceDictionary)reference.Target;
                }

                // Replaces the null placeholder or a dead reference with the live one.
                SharedResources[key] = reference;
            }

            // Runs outside the lock. If the application's resources already merge this instance at
            // any depth, it is not merged a second time.
            if (Application.Current != null && ContainsResourceDictionary(Application.Current.Resources, rs))
            {
                return;
            }

            // A null rs is logged and skipped, so no null entry is added to MergedDictionaries.
            if (rs == null)
            {
                Logger.Warning("SharedResourceDictionary is null for URI key: " + key);
                return;
            }

            MergedDictionaries.Add(rs);
        }

        /// <summary>
        /// Depth-first search by reference through all nested merged dictionaries of the scope.
        /// </summary>
        private bool ContainsResourceDictionary(ResourceDictionary scope, ResourceDictionary rs)
        {
            foreach (ResourceDictionary resourceDictionary in scope.MergedDictionaries)
            {
                if (resourceDictionary == rs)
                {
                    return true;
                }

                if (ContainsResourceDictionary(resourceDictionary, rs))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
