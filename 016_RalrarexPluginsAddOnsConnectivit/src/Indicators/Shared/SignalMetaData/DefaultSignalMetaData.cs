namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    /// <summary>
    ///     Provides default meta data for signals without custom ranges.
    /// </summary>
    public class DefaultSignalMetaData : SignalMetaDataBase
    {
        public DefaultSignalMetaData()
        {
            // Always valid and always auto-ranging, with the base defaults of scale 1 and offset
            // 0.
            IsValid = true;
            IsAutoRange = true;
        }
    }
}
