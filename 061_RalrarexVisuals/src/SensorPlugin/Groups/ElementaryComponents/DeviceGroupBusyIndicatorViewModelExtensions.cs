using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Contains extension methods for <see cref="DeviceGroupBusyIndicatorViewModel"/>.
    /// </summary>
    public static class DeviceGroupBusyIndicatorViewModelExtensions
    {
        /// <summary>
        /// Sets the tool tip of the <see cref="DeviceGroupBusyIndicatorViewModel"/> to an appropriate
        /// message according to the provided parameters.
        /// </summary>
        /// <param name="viewModel">The <see cref="DeviceGroupBusyIndicatorViewModel"/>.</param>
        /// <param name="parameters">The <see cref="IDeviceParameter"/>s.</param>
        public static void SetToolTipFromUninitializedParameters(
            this DeviceGroupBusyIndicatorViewModel viewModel, IEnumerable<IDeviceParameter> parameters)
        {
            // Materializes the sequence once, so it is not enumerated twice for the empty check
            // and the count.
            viewModel.ToolTip = GetUninitializedParametersToolTip(parameters.ToArray());
        }

        #region Helper Methods

        private static string? GetUninitializedParametersToolTip(IDeviceParameter[] uninitializedParameters)
        {
            // An empty list gives null rather than a "Waiting for 0 parameters" text.
            if (uninitializedParameters.None())
                return null;

            int uninitializedCount = uninitializedParameters.Length;

            // Pluralizes by count, e.g. 1 gives "1 parameter" and 3 gives "3 parameters".
            return $"Waiting for {uninitializedCount} parameter" +
                $"{uninitializedCount.IfNotOne("s")} to be initialized...";
        }
        #endregion
    }
}
