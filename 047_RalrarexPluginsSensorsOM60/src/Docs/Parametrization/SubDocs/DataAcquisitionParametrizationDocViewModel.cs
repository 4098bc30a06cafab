using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs
{
    /// <summary>
    /// Represents a view model for the data acquisition parametrization document.
    /// </summary>
    public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAcquisitionParametrizationDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        /// <summary>
        /// Gets the sorting index of the document. This determines the order of the documents.
        /// </summary>
        public override int SortingIndex => 1;

        /// <inheritdoc/>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Unlike the base class, which chooses the tab from IsMonitoringDoc, this document
            // attaches only to the parametrization tab, whatever IsMonitoringDoc returns. Its
            // SortingIndex of 1 also replaces the base value of 0.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
