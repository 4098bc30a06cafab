/*
 * Code-behind for a WPF value box that exposes two dependency properties to style its inner
 * PART_Input element. Setting EditBoxWidthOverride fires a static change callback, which casts the
 * sender back to ValueBoxView and copies the new width onto PART_Input's Width. Width therefore
 * flows one way, from the property to the element. EditBoxStyle is only stored and read through
 * the dependency property system here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public partial class ValueBoxView : UserControl
    {
        public ValueBoxView()
        {
            InitializeComponent();
        }

        #region Dependency property EditBoxWidthOverrideProperty

        /// <summary>
        /// The default is 0.0, and the change callback runs only when the value differs, so an
        /// unset property leaves PART_Input at its XAML width.
        /// </summary>
        public static readonly DependencyProperty EditBoxWidthOverrideProperty =
            DependencyProperty.Register("EditBoxWidthOverride", typeof(double), typeof(ValueBoxView), new PropertyMetadata(0.0, OnEditBoxWidthOverrideChanged));

        public double EditBoxWidthOverride
        {
            get { return (double)GetValue(EditBoxWidthOverrideProperty); }
            set { SetValue(EditBoxWidthOverrideProperty, value); }
        }

        #region Event Handling 
        /// <summary>
        /// Invoked when on edit box width overrid changed
        /// </summary>
        /// <param name="d"><see cref="DependencyObject"/></param>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnEditBoxWidthOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ValueBoxView;

            if (control == null)
            {
                return;
            }

            control.OverrideEditBoxWidth(e.NewValue);
        }

        #endregion

        /// <summary>
        /// Overrides input edit box width 
        /// </summary>
        private void OverrideEditBoxWidth(object width)
        {
            // Passes the boxed double through unchanged, so setting the override to 0 collapses
            // the input to zero width.
            PART_Input.SetValue(WidthProperty, width);
        }

        #endregion

        #region Dependency property EditBoxStyleProperty

        public static readonly DependencyProperty EditBoxStyleProperty =
            DependencyProperty.Register("EditBoxStyle", typeof(Style), typeof(ValueBoxView));

        public Style EditBoxStyle
        {
            get { return (Style)GetValue(EditBoxStyleProperty); }
            set { SetValue(EditBoxStyleProperty, value); }
        }

        #endregion
    }
}
