using System;
using Ralrarex.Common.FeatureToggles;
using Xunit;

namespace Ralrarex.Tests.Common
{
    public class FeatureToggleTests
    {
        private const string Key = "FeatureToggle.NotificationHistoryFeature";

        [Fact]
        public void ToggleFollowsItsConfigurationAndMustBeConfigured()
        {
            var toggles = new FeatureToggleProvider();
            try
            {
                Environment.SetEnvironmentVariable(Key, "true");
                Assert.True(toggles.IsFeatureEnabled<NotificationHistoryFeature>());

                Environment.SetEnvironmentVariable(Key, "False");
                Assert.False(toggles.IsFeatureEnabled<NotificationHistoryFeature>());

                Environment.SetEnvironmentVariable(Key, null);
                Assert.Throws<InvalidOperationException>(() => toggles.IsFeatureEnabled<NotificationHistoryFeature>());
            }
            finally
            {
                Environment.SetEnvironmentVariable(Key, null);
            }
        }
    }
}
