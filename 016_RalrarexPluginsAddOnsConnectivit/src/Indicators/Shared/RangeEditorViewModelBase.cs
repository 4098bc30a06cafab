using System;
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///   Base view mode for indicators which can have physical value dependent color
    ///   ranges specified. There are different editors available which exhibit these
    ///   properties. The base view model collects/parses the common UI elements and
    ///   settings.
    /// </summary>
    public abstract class RangeEditorViewModelBase : PropertyChangedBase, IHavePersistentData, IDisposable
    {
        protected readonly IDashboardColors DashboardColors;

        /// <summary>
        /// dashboardColors may be null; then AvailableBrushes stays null and no brush list is
        /// offered.
        /// </summary>
        protected RangeEditorViewModelBase(IDashboardColors dashboardColors)
        {
            DashboardColors = dashboardColors;
            if (DashboardColors != null)
                InitBrushes();
        }

        public ICollection<SolidColorBrush> AvailableBrushes { get; private set; }
        public abstract int NumRanges { get; }
        public RangeItemConfigurationViewModel[] Ranges { get; protected set; }

        public virtual void Dispose()
        {
        }

        public abstract PersistentData GetPersistentData();

        public abstract void SetMinMax(double min, double max);

        private void InitBrushes()
        {
            AvailableBrushes = DashboardColors.GetStandardBrushes();
            // The notification is sent so that bindings made before the list was set refresh.
            NotifyOfPropertyChange(nameof(AvailableBrushes));
        }


        /// <summary>
        ///   Creates the corresponding RangeEditorViewModel from the serialized PersistentData.
        /// </summary>
        /// <param name="data">
        ///   Serialized PersistentData holding all settings. Data container type of
        ///   RangeEditorData determines the specific view model to create.
        /// </param>
        /// <param name="dashboardColors">
        ///   The set of brushes which shall be available in a color selection.
        /// </param>
        /// <returns>RangeEditorViewModelBase</returns>
        public static RangeEditorViewModelBase Create(RangeEditorBaseData data, IDashboardColors dashboardColors)
        {
            // A missing container maps to the shared null editor instead of throwing.
            if (data == null)
                return NullRangeEditorViewModel.Instance;

            // Throws if the stored type name cannot be resolved.
            var type = Type.GetType(data.ViewModelType, true);
            // The null editor is a singleton and is reused rather than created through reflection.
            if (type == typeof(NullRangeEditorViewModel))
                return NullRangeEditorViewModel.Instance;
            // The target type must have a constructor taking (IDashboardColors, data), as
            // RangeEditorViewModel does.
            return (RangeEditorViewModelBase) Activator.CreateInstance(type, dashboardColors, data);
        }
    }
}
