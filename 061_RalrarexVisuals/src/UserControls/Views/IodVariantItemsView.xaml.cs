/*
 * Code-behind for a user control that adds a bindable ShowVariantDetails flag, which is false by
 * default.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class IodVariantItemsView : UserControl
    {
        public static readonly DependencyProperty ShowVariantDetailsProperty =
            DependencyProperty.Register(nameof(ShowVariantDetails), typeof(bool),
                typeof(IodVariantItemsView), new PropertyMetadata(false));

        public IodVariantItemsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrapper only calls GetValue and SetValue, because WPF bindings and XAML set the
        /// dependency property directly and skip this accessor.
        /// </summary>
        public bool ShowVariantDetails
        {
            get => (bool) GetValue(ShowVariantDetailsProperty);
            set => SetValue(ShowVariantDetailsProperty, value);
        }
    }
}
