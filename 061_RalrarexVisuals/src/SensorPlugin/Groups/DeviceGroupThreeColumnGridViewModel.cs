using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    /// <summary>
    ///     Represents the base class for a component of the device group which is shown in the main view (i.e. buttons and text
    ///     blocks). This client must *not* create new component views to enhance the device group functionality.
    /// </summary>
    public class DeviceGroupThreeColumnGridViewModel : DeviceGroupGridViewModel
    {
        /// <summary>
        /// Fixes the grid at three column headers; the rows come through AddRow.
        /// </summary>
        public DeviceGroupThreeColumnGridViewModel(string header1, string header2, string header3, IObservable<int> rowCountProvider = null)
            :base(new [] {header1, header2, header3}, rowCountProvider)
        {
        }
    }
}
