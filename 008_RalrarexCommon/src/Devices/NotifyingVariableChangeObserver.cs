using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The VariableChangeObserver under the interface its users hold.
    /// </summary>
    public class NotifyingVariableChangeObserver : VariableChangeObserver, INotifyingVariableChangeObserver
    {
        public NotifyingVariableChangeObserver(IEnumerable<DataItemBase> items) : base(items)
        {
        }
    }
}
