/*
 * Binds the second input/output document, built on its shared base, to the input/output
 * parametrization tab only. The constructor passes the device model manager and chart area factory
 * to that base.
 */
using Ralrarex.Common;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

    public sealed class InputOutput2ParametrizationDocViewModel : InputOutputDoc2ViewModelBase
    {
        #region Конструкторы

        /// <summary>
        /// Модель представления документа 'InputOutput2ParametrizationDocViewModel'.
        /// </summary>
        /// <param name="deviceModelManager">Менеджер моделей устройств.</param>
        /// <param name="chartAreaFactory">Фабрика областей графиков.</param>
        public InputOutput2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion //Конструкторы

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Unlike the first output document, no sensor or device model check is made here, so
            // every instance of that tab type accepts it.
            return item is InputOutputParametrizationTabbedDocViewModel;
        }
    }
