/*
 * An empty Caliburn.Micro screen with no state or behaviour of its own.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.Dialogs
{
    public class BusyDialogContentViewModel : Screen
    {
        public BusyDialogContentViewModel()
        {

        }
    }
}
