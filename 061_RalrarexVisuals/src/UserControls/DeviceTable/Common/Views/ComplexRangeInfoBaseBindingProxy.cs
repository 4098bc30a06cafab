/*
 * Closes BindingProxy over ComplexRangeInfoBase, giving a non-generic type that markup can
 * declare.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views;

public class ComplexRangeInfoBaseBindingProxy : BindingProxy<ComplexRangeInfoBase>
{
}
