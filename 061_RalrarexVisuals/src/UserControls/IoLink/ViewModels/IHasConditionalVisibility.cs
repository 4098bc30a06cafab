/*
 * A view model with a changeable Visible flag, a VisibilityChanged event and a ConditionHandler.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IHasConditionalVisibility
    {
        event EventHandler VisibilityChanged;

        bool Visible { get; }
        ConditionHandler ConditionHandler { get; }
    }
}
