/*
 * A grid group with exactly three columns, whose headers are passed to the base grid in order; the
 * optional row-count source is forwarded unchanged.
 */
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public class DeviceGroupThreeColumnGridViewModel : DeviceGroupGridViewModel
    {
        public DeviceGroupThreeColumnGridViewModel(
            string header1,
            string header2,
            string header3,
            Ralrarex.Common.Interfaces.IObservable<int> rowCountProvider = null)
            : base(new[] { header1, header2, header3 }, rowCountProvider)
        {
        }
    }
}
