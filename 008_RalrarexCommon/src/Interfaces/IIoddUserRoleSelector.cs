/*
 * Selects a user role given as a MenuSet, with a RoleSelected event carrying
 * RoleSelectedEventArgs.
 */
using Ralrarex.Common.Import.IoLink;

namespace Ralrarex.Common.Interfaces
{
    public interface IIoddUserRoleSelector
    {
        event EventHandler<RoleSelectedEventArgs> RoleSelected;

        void SelectRole(MenuSet role);
    }
}
