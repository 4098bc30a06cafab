using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Ui;

public interface ISideBarBottomItemFactory
{
    /// <summary>
    /// The commands at the bottom of the module sidebar (about, help, settings, feedback,
    /// extensions), each with the id that InvokeSideBarBottomItemEvent names.
    /// </summary>
    IEnumerable<SideBarItemViewModel> Create();
}
