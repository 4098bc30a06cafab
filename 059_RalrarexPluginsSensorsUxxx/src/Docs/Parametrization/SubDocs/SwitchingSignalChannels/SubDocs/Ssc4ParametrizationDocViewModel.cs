/*
 * Supplies the parametrization variant of the fourth switching signal channel document. It
 * declares no members of its own and passes the device model manager and chart area factory
 * straight to its base, so all of its behaviour is inherited.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc4ParametrizationDocViewModel : Ssc4DocViewModelBase
    {
        #region Конструкторы

        /// <summary>
        /// Модель представления документа 'Ssc4ParametrizationDocViewModel'.
        /// </summary>
        /// <param name="deviceModelManager">Менеджер моделей устройств.</param>
        /// <param name="chartAreaFactory">Фабрика областей графиков.</param>
        public Ssc4ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion //Конструкторы
    }
