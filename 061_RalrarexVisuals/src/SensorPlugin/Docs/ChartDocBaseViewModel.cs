/*
 * Provides chart helpers for device document view models that show a sensor's data over time.
 * UpdateCurrentItem stores the sensor's identity and compatibility id, and
 * CreateChartSettingSelector needs both of them to build a selector. The two chart factory helpers
 * each build a title, attach a help tip when the definition names one, and ask the chart area
 * factory for the chart. When a chart gets a selector, it is linked in both directions to every
 * chart linked before it, so pausing or changing the x-axis range on one applies to all of them.
 * UpdateCurrentItem must therefore run with a sensor before any charts are created.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Visuals.SensorPlugin.Docs
{
    public abstract class ChartDocBaseViewModel<TDeviceModel> : DeviceDocBaseViewModel<TDeviceModel>
        where TDeviceModel : class, IDeviceModel
    {
        protected readonly IChartAreaFactory _chartAreaFactory;
        protected readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private string _sensorCompatibilityId;
        private IIdentity _sensorIdentity;
        /// <summary>
        /// Each chart that was created with a setting selector is appended here, and each later
        /// chart is bound to every entry already in the list.
        /// </summary>
        private readonly List<IHaveTimeControls> _boundCharts = new();

        protected ChartDocBaseViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // Items that are not sensors return here without calling the base, so the stored
            // sensor data and the base's current item stay as they were.
            if (item.ItemModel is not ISensor sensor)
            {
                return;
            }

            _sensorIdentity = sensor.Identity;
            _sensorCompatibilityId = sensor.CompatibilityId;
            base.UpdateCurrentItem(item);
        }

        protected override IChartSettingSelector CreateChartSettingSelector(System.Enum chartKey)
        {
            // Until a sensor with a non-empty compatibility id has been set, this returns null,
            // and the caller then creates a chart with no selector and no time bindings.
            if (_sensorIdentity == null || _sensorCompatibilityId.IsNullOrEmpty())
            {
                return null;
            }

            return new ChartSettingSelector(_sensorIdentity, _sensorCompatibilityId, chartKey);
        }

        protected ILineOverTimeChartAreaViewModel CreateLineOverTimeChartAreaViewModel(IChartDefinition chartDefinition)
        {
            var title = new ChartTitle(chartDefinition.ChartTitle);
            if (!chartDefinition.HelpTipId.IsNullOrEmpty())
            {
                // The allocator is null-checked, so without a help tip service the title is simply
                // left without a tip.
                _helpTipServiceAllocator?.Assign(title, chartDefinition.HelpTipId);
            }

            // Only the line chart gets an axis configuration; the binary variant below passes none
            // to the factory.
            var axisConfig = new ChartAxisConfig(chartDefinition.ChartYAxisTitle, chartDefinition.Unit, chartDefinition.YMinRange, chartDefinition.YMaxRange);
            IChartSettingSelector settingSelector = null;
            if (chartDefinition.ChartIdentifier != null)
            {
                settingSelector = CreateChartSettingSelector(chartDefinition.ChartIdentifier);
            }

            var chart = _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, axisConfig, settingSelector);
            if (settingSelector != null)
            {
                // The direct cast requires the factory's chart to implement IHaveTimeControls;
                // otherwise it throws InvalidCastException.
                UpdateBindings((IHaveTimeControls)chart);
            }

            return chart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel CreateBinaryLineOverTimeChartAreaViewModel(IChartDefinition chartDefinition)
        {
            var title = new ChartTitle(chartDefinition.ChartTitle);
            if (!chartDefinition.HelpTipId.IsNullOrEmpty())
            {
                _helpTipServiceAllocator?.Assign(title, chartDefinition.HelpTipId);
            }

            IChartSettingSelector settingSelector = null;
            if (chartDefinition.ChartIdentifier != null)
            {
                settingSelector = CreateChartSettingSelector(chartDefinition.ChartIdentifier);
            }

            var chart = _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, settingSelector);
            if (settingSelector != null)
            {
                UpdateBindings((IHaveTimeControls)chart);
            }

            return chart;
        }

        protected void BindFunctionsOfTime(IHaveTimeControls chart1, IHaveTimeControls chart2)
        {
            // If either chart is null, nothing is bound. The flags share only the paused state and
            // the x-axis maximum range.
            if (chart1 != null && chart2 != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(chart1, chart2, TimeControls.IsPaused | TimeControls.XAxisMaxRange);
            }
        }

        /// <summary>
        /// Example: if charts A and B are already listed, adding C binds A with C and B with C, so
        /// all three stay linked pairwise. C is appended only afterwards, so it is never bound to
        /// itself.
        /// </summary>
        private void UpdateBindings(IHaveTimeControls chart)
        {
            foreach (var bound in _boundCharts)
            {
                BindFunctionsOfTime(bound, chart);
            }

            _boundCharts.Add(chart);
        }
    }
}
