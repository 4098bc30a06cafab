/*
 * Gives untyped read and write access to one setting identified by SettingId by forwarding to the
 * delegates it was given. Any type conversion happens inside those delegates; SharedSettings
 * supplies delegates that cast to the setting's real type.
 */
using System;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class SettingAccessor
    {
        private readonly System.Func<object> _getSetting;
        private readonly System.Action<object> _setSetting;
        public SettingAccessor(System.String settingId, System.Func<System.Object> getSetting, System.Action<System.Object> setSetting)
        {
            SettingId = settingId;
            _getSetting = getSetting;
            _setSetting = setSetting;
        }
        public System.String SettingId { get; }
        public System.Object GetSetting()
        {
            return _getSetting.Invoke();
        }

        /// <summary>
        /// A value of the wrong type fails inside the supplied setter delegate, for example on its
        /// cast, and not here.
        /// </summary>
        public void SetSetting(System.Object value)
        {
            _setSetting.Invoke(value);
        }
    }
}
