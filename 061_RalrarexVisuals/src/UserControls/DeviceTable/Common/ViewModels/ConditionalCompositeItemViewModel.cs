/*
 * Makes a composite item's visibility follow an optional condition handler. Assigning a handler
 * subscribes to its property changes, and a change to IsConditionFulfilled raises a change
 * notification for IsVisible.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public abstract class ConditionalCompositeItemViewModel : CompositeItemViewModel, IConditionalItemViewModel
{
    private IConditionHandler _conditionHandler;

    protected ConditionalCompositeItemViewModel(string name, IItemViewModel parent = null)
        : base(name, parent)
    {
    }

    public IConditionHandler ConditionHandler
    {
        get
        {
            return _conditionHandler;
        }

        set
        {
            // Unsubscribing from the previous handler first stops a replaced handler from still
            // raising IsVisible notifications on this item.
            if (_conditionHandler is not null)
            {
                _conditionHandler.PropertyChanged -= OnConditionHandlerOnPropertyChanged;
            }

            _conditionHandler = value;

            if (_conditionHandler is not null)
            {
                _conditionHandler.PropertyChanged += OnConditionHandlerOnPropertyChanged;
            }
        }
    }

    /// <summary>
    /// With no handler the item is visible; otherwise it mirrors IsConditionFulfilled.
    /// </summary>
    public bool IsVisible => ConditionHandler is null || ConditionHandler.IsConditionFulfilled;

    private void OnConditionHandlerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IConditionHandler.IsConditionFulfilled))
        {
            NotifyOfPropertyChange(nameof(IsVisible));
        }
    }
}
