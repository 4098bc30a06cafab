/*
 * Decides whether the first input/output document belongs under a given parent tab and, while
 * checking, sets its title. Under the parametrization tab it appears only for IO-Link sensors
 * whose device model lacks the second digital output addition. Under the input/output tab it
 * appears for any IO-Link sensor.
 */
using Ralrarex.Common;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

    public sealed class InputOutput1ParametrizationDocViewModel : InputOutputDoc1ViewModelBase, IDependOnItemAndModel
    {
        #region Конструкторы

        /// <summary>
        /// Модель представления документа 'InputOutput1ParametrizationDocViewModel'.
        /// </summary>
        /// <param name="deviceModelManager">Менеджер моделей устройств.</param>
        /// <param name="chartAreaFactory">Фабрика областей графиков.</param>
        public InputOutput1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion //Конструкторы

        /// <inheritdoc />
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // Any model that is not an IO-Link sensor is rejected before the parent is examined,
            // so both tabs need one.
            if (itemModel is not IIoLinkSensor ioLinkSensor)
                return false;

            switch (item)
            {
                case ParametrizationTabbedDocViewModel:
                {
                    var sensorDeviceModel = GetDeviceModelFor(ioLinkSensor);

                    var hasOutput2Addition = sensorDeviceModel?.HasAddition<IDigitalOutput2Addition>();
                    // The value is nullable and is null when no device model is found, so only a
                    // found model without the addition passes.
                    if (hasOutput2Addition is not false)
                        return false;

                    // With no second output, the document sits directly in the parametrization tab
                    // under the general input/output title.
                    DisplayName = DocTitles.InputOutput;

                    return true;
                }
                
                case InputOutputParametrizationTabbedDocViewModel:
                    // Inside the input/output tab it takes the first-output title.
                    DisplayName = DocTitles.Output1;
                    return true;
                
                default:
                    return false;
            }
        }
    }
