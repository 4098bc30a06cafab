/*
 * Registers named settings, each backed by typed get and set delegates, so that their values can
 * be exported as id/object pairs and later written back. Register must run before UseValues or
 * GetValues can see a setting. UseValues writes only ids that are already registered, and
 * GetValues reads every registered getter once into a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class SharedSettings
    {
        private readonly System.Collections.Generic.Dictionary<System.String, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.SettingAccessor> _sharedSettings
            = new System.Collections.Generic.Dictionary<System.String, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.SettingAccessor>();
        public void Register<T>(Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SettingMetaData setting, System.Func<T> getFunc, System.Action<T> setAction)
        {
            // The generic type must equal setting.Type exactly, so int against long throws, and so
            // does bool? against bool.
            if (typeof(T) != setting.Type)
            {
                throw new System.ArgumentException("Setting types do not match!");
            }
            // Dictionary.Add throws on a duplicate setting id. The (T) cast in the setter means
            // that a stored value of another boxed type throws InvalidCastException when UseValues
            // applies it.
            _sharedSettings.Add(setting.Id, new Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.SettingAccessor(setting.Id, () => getFunc(), x => setAction((T)x)));
        }

        public void UseValues(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.String, System.Object>> values)
        {
            foreach (System.Collections.Generic.KeyValuePair<System.String, System.Object> value in values)
            {
                // Ids that are not registered are skipped silently, so extra or stale entries in
                // saved values do no harm.
                if (_sharedSettings.ContainsKey(value.Key))
                {
                    _sharedSettings[value.Key].SetSetting(value.Value);
                }
            }
        }

        public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.String, System.Object>> GetValues()
        {
            return _sharedSettings.ToDictionary(x => x.Key, x => x.Value.GetSetting());
        }
    }
}
