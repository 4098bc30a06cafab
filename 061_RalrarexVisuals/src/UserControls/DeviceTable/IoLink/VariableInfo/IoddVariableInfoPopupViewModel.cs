/*
 * Wraps an IoddVariableInfoViewModel for the given entry in a Caliburn.Micro screen so the
 * variable details can be shown in a popup; it is built once and never replaced.
 */
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public class IoddVariableInfoPopupViewModel : Screen
{
    public IoddVariableInfoPopupViewModel(IHaveDataItem entry)
    {
        InfoViewModel = new IoddVariableInfoViewModel(entry);
    }

    public IoddVariableInfoViewModel InfoViewModel { get; }
}
