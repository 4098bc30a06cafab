/*
 * Base for mouse-driven value labels. Enable creates the label once and subscribes to Lc's
 * MouseMove and MouseLeave, while Disable only unsubscribes. DisposeValueAnnotation unsubscribes,
 * removes the label and clears the initialised flag, so a later Enable creates the label again.
 * Subclasses decide where the label goes on a mouse move and how it is hidden.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation
{
    using System.Windows;
    using System.Windows.Input;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Annotations;
    using ElvaRo.WPF.Charting.Axes;

    public abstract class ValueAnnotationBehaviourBase : IValueAnnotationBehaviour
    {
        protected readonly AxisX AxisX;
        protected readonly AxisY ValueAxisY;
        protected readonly ChartConfigurator ChartConfigurator;
        /// <summary>
        /// True from InitializeValueAnnotation until DisposeValueAnnotation; stops Enable from
        /// creating a second label.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Null before initialisation and after disposal.
        /// </summary>
        protected AnnotationXY ValueAnnotation;

        protected ValueAnnotationBehaviourBase(LanneRen lc, ChartConfigurator chartConfigurator, AxisX axisX, AxisY axisY)
        {
            Lc = lc;
            ChartConfigurator = chartConfigurator;
            AxisX = axisX;
            ValueAxisY = axisY;
        }

        protected LanneRen Lc { get; }

        public virtual void DisposeValueAnnotation()
        {
            DeRegisterOnMouseEvents();
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.Annotations.Remove(ValueAnnotation);
                ValueAnnotation?.Dispose();
                ValueAnnotation = null;
                Lc.EndUpdate();
            });
            _initialized = false;
        }

        public void Enable()
        {
            if (_initialized == false)
            {
                InitializeValueAnnotation();
            }

            // Runs even when already initialised, so Enable after Disable brings tracking back.
            RegisterOnMouseEvents();
        }

        public void Disable()
        {
            DeRegisterOnMouseEvents();
        }

        protected abstract void UpdateValueAnnotation(Point mousePosition);

        protected abstract void HideValueAnnotation();

        protected virtual void InitializeValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                ValueAnnotation = new AnnotationXY(Lc.ViewXY, AxisX, ValueAxisY);
                ChartConfigurator.CustomizeAsValueAnnotation(ValueAnnotation);
                Lc.ViewXY.Annotations.Add(ValueAnnotation);
                Lc.EndUpdate();
            });
            _initialized = true;
        }

        private void RegisterOnMouseEvents()
        {
            // Detaching first keeps repeated Enable calls from adding the handlers twice.
            DeRegisterOnMouseEvents();
            Lc.MouseMove += Lc_MouseMove;
            Lc.MouseLeave += Lc_MouseLeave;
        }

        private void DeRegisterOnMouseEvents()
        {
            Lc.MouseMove -= Lc_MouseMove;
            Lc.MouseLeave -= Lc_MouseLeave;
        }

        private void Lc_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is taken relative to Lc and passed on unchanged.
            Point mouseLocation = Mouse.GetPosition(Lc);
            UpdateValueAnnotation(mouseLocation);
        }

        private void Lc_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the chart hides the label but keeps it for the next move.
            HideValueAnnotation();
        }
    }
}
