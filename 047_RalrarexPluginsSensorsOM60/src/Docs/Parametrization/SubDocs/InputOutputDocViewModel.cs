using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs
{
    /// <summary>
    /// View model for the input/output document.
    /// </summary>
    public sealed class InputOutputDocViewModel : InputOutputDocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputOutputDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public InputOutputDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        /// <summary>
        /// Gets the sorting index of the document. This determines the order of the documents.
        /// </summary>
        public override int SortingIndex => 3;

        /// <inheritdoc/>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // This page attaches only to the parametrization tab. Any other item, including null,
            // yields false, because an is-type test never matches null.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
