/*
 * Builds a customization screen that lists editable settings. Each setting is an item that keeps
 * its starting Value next to an edited NewValue. Setting NewValue recomputes IsChanged through the
 * subclass's IsValueEqual. Resetting an item, alone or through ResetAllCommand, copies Value back
 * into NewValue, so IsChanged returns to false. The item kinds differ only in the type they
 * compare and the template interface they implement.
 */
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Visuals.DataTemplates;
using Caliburn.Micro;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Ralrarex.Ui.ViewModels;

public class CustomizationScreenViewModel : Screen
{
    public ObservableCollection<ICustomizationItem> CustomizationItems { get; } = new();

    public CustomizationScreenViewModel(IEventAggregator eventAggregator)
    {
        // The header's close callback starts TryCloseAsync without awaiting it.
        HeaderVm = new ScreenHeaderViewModel("Customization", () => TryCloseAsync());
        ResetAllCommand = new DelegateCommand(ResetAll);
        CustomizationItems.Add(new BooleanCustomizationItem(nameof(Common.Settings.Customizations.ShowSplash), "Show splash screen at application startup", defaultValue: true, value: true));
        CustomizationItems.Add(new BooleanCustomizationItem(nameof(Common.Settings.Customizations.ConfirmExit), "Always confirm before exit", defaultValue: false, value: false));
        CustomizationItems.Add(new BooleanCustomizationItem(nameof(Common.Settings.Customizations.FloatSidebar), "Float left sidebar over document view", defaultValue: true, value: true));
        CustomizationItems.Add(new TextCustomizationItem("Setting2", "Setting 2", "string value", value: "another string"));
        // The arguments map as name, description, defaultValue "combo value", value "Yes", then
        // the options "No", "Yes" and "Maybe".
        CustomizationItems.Add(new MultiSelectCustomizationItem("Setting4", "Setting 4", "combo value", "Yes", "No", "Yes", "Maybe"));
    }

    public ICommand ResetAllCommand { get; }

    public ScreenHeaderViewModel HeaderVm { get; }

    public class TextCustomizationItem : CustomizationItem, ITextBoxTemplated
    {
        public TextCustomizationItem(string name, string description, string defaultValue, string value)
            : base(name, description, defaultValue, value)
        { }

        /// <summary>
        /// Casts both sides to string, so a non-string value throws InvalidCastException; two nulls
        /// compare equal.
        /// </summary>
        public override bool IsValueEqual(object val1, object val2)
        {
            return
                (string)val1 == (string)val2;
        }
    }

    public class MultiSelectCustomizationItem : CustomizationItem, IComboTemplated
    {
        public MultiSelectCustomizationItem(string name, string description, string defaultValue, string value,
            params string[] valueOptions) : base(name, description, defaultValue, value)
        {
            // ValueOptions is created by its initializer before this body runs, so the options can
            // be added here in the given order.
            foreach (var item in valueOptions)
            {
                ValueOptions.Add(item);
            }
        }
        public ObservableCollection<string> ValueOptions { get; } = new();

        public override bool IsValueEqual(object val1, object val2)
        {
            return
                (string)val1 == (string)val2;
        }
    }
    public class BooleanCustomizationItem : CustomizationItem, ICheckTemplated
    {
        public BooleanCustomizationItem(string name, string description, bool defaultValue, bool value)
            : base(name, description, defaultValue, value)
        { }


        /// <summary>
        /// Unboxes to bool, so a null value throws instead of comparing unequal.
        /// </summary>
        public override bool IsValueEqual(object val1, object val2)
        {
            return
                (bool)val1 == (bool)val2;
        }
    }

    /// <summary>
    /// Marker event that carries no data.
    /// </summary>
    public class CloseEvent : ISharedEvent
    { }

    public abstract class CustomizationItem : PropertyChangedBase, ICustomizationItem
    {
        private bool _isChanged;
        private object _newValue;

        protected CustomizationItem(string name, string description, object defaultValue, object value)
        {
            Name = name;
            Description = description;
            DefaultValue = defaultValue;
            // Value must be set before NewValue, because the NewValue setter compares against
            // Value; with Value still null, a BooleanCustomizationItem would throw while unboxing.
            Value = value;
            NewValue = value;
            ResetCommand = new DelegateCommand(Reset);
        }

        public ICommand ResetCommand { get; }

        public string Name { get; }
        public string Description { get; }
        public object DefaultValue { get; }
        /// <summary>
        /// Value has no setter, so it stays the constructor's value and serves as the baseline for
        /// IsChanged and Reset.
        /// </summary>
        public object Value { get; }

        public object NewValue
        {
            get => _newValue;
            set
            {
                _newValue = value;
                NotifyOfPropertyChange(() => NewValue);
                // Example: a boolean item built with value true gets NewValue false, so IsChanged
                // becomes true; setting it back to true clears it again.
                IsChanged = !IsValueEqual(_newValue, Value);
            }
        }

        public bool IsChanged
        {
            get => _isChanged;
            set
            {
                _isChanged = value;
                NotifyOfPropertyChange(() => IsChanged);
            }
        }

        public abstract bool IsValueEqual(object val1, object val2);

        public void Reset()
        {
            NewValue = Value;
        }
    }

    /// <summary>
    /// ResetAll relies only on Reset from this interface.
    /// </summary>
    public interface ICustomizationItem
    {
        bool IsValueEqual(object val1, object val2);

        void Reset();
    }

    private void ResetAll()
    {
        foreach (var c in CustomizationItems)
        {
            c.Reset();
        }
    }


}
