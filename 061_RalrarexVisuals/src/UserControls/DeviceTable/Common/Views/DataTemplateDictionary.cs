/*
 * Maps column keys to template holders for ColumnTemplateSelector's lookups.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views;

public class DataTemplateDictionary : Dictionary<string, DataTemplateHolder>
{
}
