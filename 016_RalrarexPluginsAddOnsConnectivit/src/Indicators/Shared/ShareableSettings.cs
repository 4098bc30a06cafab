/*
 * Pairs an identifier with a value type for each setting that can be shared: unit text, scale
 * factor, offset and decimals.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public struct SettingMetaData
    {
        public string Id { get; set; }
        public Type Type { get; set; }
    }
    
    public static class ShareableSettings
    {
        /// <summary>
        /// The ids match the property names UnitText, ScaleFactor and Offset of the scale view
        /// model.
        /// </summary>
        public static SettingMetaData UnitText = new SettingMetaData {Id = "UnitText", Type = typeof(string)};
        public static SettingMetaData ScaleFactor = new SettingMetaData {Id = "ScaleFactor", Type = typeof(double)};
        public static SettingMetaData Offset = new SettingMetaData {Id = "Offset", Type = typeof(double)};
        public static SettingMetaData Decimals = new SettingMetaData {Id = "Decimals", Type = typeof(int)};
    }
}
