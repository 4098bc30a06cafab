/*
 * Provides the parametrization document, sorted at index 1, and writes the pending changes
 * whenever an attached source reports a user-defined config upload. Attach and Detach add and
 * remove the same handler, so a source stays subscribed until Detach is called with it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.ChartArea;
using System;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs
{
    public class ParametrizationDocViewModel :
        DocViewModelBase,
        IGroupAware<ICanUploadUserDefinedConfig>
    {
        private readonly ILogger _logger = Logger<ParametrizationDocViewModel>.Create();

        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Docs.DocTitles.Parametrization;

        public override int SortingIndex => 1;

        public void Attach(ICanUploadUserDefinedConfig instance)
        {
            // Attaching the same source twice subscribes twice, so each upload would trigger two
            // writes.
            instance.UserConfigUploaded += this.Instance_UserConfigUploaded;
        }

        public void Detach(ICanUploadUserDefinedConfig instance)
        {
            instance.UserConfigUploaded -= this.Instance_UserConfigUploaded;
        }

        /// <summary>
        /// This is an async void handler that nothing awaits, so any exception from writing pending
        /// changes is caught and logged here instead of escaping.
        /// </summary>
        private async void Instance_UserConfigUploaded(object sender, EventArgs e)
        {
            try
            {
                await this.PendingChangesViewModel.WritePendingChanges();
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, "Error during writing of changes after user config changed.");
            }
        }
    }
}
