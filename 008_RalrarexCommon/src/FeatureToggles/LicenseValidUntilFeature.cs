using System;
using System.Globalization;
using FeatureToggle;
using Ralrarex.Common.App;

namespace Ralrarex.Common.FeatureToggles
{
    /// <summary>
    /// On until the end of the licence's last day, the date configured under this class's name; a
    /// missing or unreadable date counts as expired.
    /// </summary>
    public class LicenseValidUntilFeature : IFeatureToggle
    {
        public bool FeatureEnabled =>
            DateTime.TryParse(AppSettings.Instance.GetFeatureToggle(nameof(LicenseValidUntilFeature)), CultureInfo.CurrentCulture, DateTimeStyles.None, out var validUntil)
            && DateTime.Now.Date <= validUntil.Date;
    }
}
