/*
 * Base for tree nodes whose visibility follows a condition handler. With no handler the node is
 * visible; otherwise it mirrors IsConditionFulfilled and raises a change of IsVisible whenever the
 * handler reports that property changed.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public abstract class IoddConditionalNodeItemViewModel : IoddNodeItemViewModel, IIoddConditionalItemViewModel
	{
		private IConditionHandler _conditionHandler;

		protected IoddConditionalNodeItemViewModel(string name, IIoddItem parent = null)
			: base(name, parent)
		{}
		
		public IConditionHandler ConditionHandler
		{
			get => _conditionHandler;
			set
			{
				// Unsubscribing from the old handler first means replacing it leaves a single
				// subscription. Assigning a handler does not itself raise an IsVisible change.
				if (_conditionHandler != null)
				{
					_conditionHandler.PropertyChanged -= OnConditionHandlerOnPropertyChanged;
				}
				_conditionHandler = value;
				if (_conditionHandler != null)
				{
					_conditionHandler.PropertyChanged += OnConditionHandlerOnPropertyChanged;
				}
			}
		}

		public bool IsVisible => ConditionHandler == null || ConditionHandler.IsConditionFulfilled;

		private void OnConditionHandlerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IConditionHandler.IsConditionFulfilled))
			{
				NotifyOfPropertyChange(nameof(IsVisible));
			}
		}
	}
}
