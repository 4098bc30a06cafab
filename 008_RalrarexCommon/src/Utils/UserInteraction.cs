/*
 * Combinable bit flags: ShowNotifications plus AskUserInput gives 3; None is 0.
 */
using System;

namespace Ralrarex.Common.Utils
{
    [Flags]
    public enum UserInteraction
    {
        None = 0,
        ShowNotifications = 1,
        AskUserInput = 2,
    }


}
