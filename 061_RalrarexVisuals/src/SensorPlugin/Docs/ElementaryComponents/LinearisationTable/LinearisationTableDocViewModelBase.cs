/*
 * Base for the document page that shows and exports a device's linearisation table. Derived
 * classes supply the table configuration, the header texts and the visibility rule. The
 * table-enable parameter decides whether a LinearisationTableViewModel is created or the doc
 * components are disposed. The sensor type class parameter triggers a visibility check and
 * reapplies the configuration when its value changes. InitializeParameterTables must run before
 * GetActiveConfig is used; InitializeDeviceDocComponents calls it first, and GetExportParameters
 * calls it when no configuration exists yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable
{
    public abstract class LinearisationTableDocViewModelBase<TDeviceModel> : ShowWhenAllReadDocBaseViewModel<TDeviceModel>, ICanExportParameters, IDependOnItemAndModel
        where TDeviceModel : DeviceModelBase
    {
        /// <summary>
        /// Stays null until the table is enabled and AddLinearisationTable runs, which is why
        /// callers use null-conditional access.
        /// </summary>
        protected LinearisationTableViewModel _linearisationTableVm;
        /// <summary>
        /// Kept in a field so its handler can be removed on re-initialisation and in Dispose.
        /// </summary>
        private IBooleanParameter _tableEnableParameter;

        protected LinearisationTableDocViewModelBase(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => "Linearisation Table";
        public override int SortingIndex => 2;
        public ILongParameter TypeClassParameter { get; private set; }

        /// <summary>
        /// Returns an empty list when the enable parameter exists and is false. Otherwise the order
        /// is output LRV and URV, input LRV and URV, then all table inputs, then all table outputs.
        /// </summary>
        public List<IDeviceParameter> GetExportParameters()
        {
            var tableConfig = GetActiveConfig();
            // Null until InitializeParameterTables has built the configuration, so it is built
            // here on demand.
            if (tableConfig == null)
            {
                InitializeParameterTables();
                tableConfig = GetActiveConfig();
            }

            var parameters = new List<IDeviceParameter>();
            if (DeviceModel.HasParameter<ILinearizationTableEnableParameter>())
            {
                _tableEnableParameter = DeviceModel.GetParameter<ILinearizationTableEnableParameter>();
                if (!_tableEnableParameter.Value) return parameters;
            }

            if (tableConfig.OutputValueLrvParameter is not null)
            {
                parameters.Add(AddTitleToParameter(tableConfig.OutputValueLrvParameter, "Table output LRV"));
            }
            if (tableConfig.OutputValueUrvParameter is not null)
            {
                parameters.Add(AddTitleToParameter(tableConfig.OutputValueUrvParameter, "Table output URV"));
            }
            if (tableConfig.InputValueLrvParameter is not null)
            {
                parameters.Add(AddTitleToParameter(tableConfig.InputValueLrvParameter, "Table input LRV"));
            }
            if (tableConfig.InputValueUrvParameter is not null)
            {
                parameters.Add(AddTitleToParameter(tableConfig.InputValueUrvParameter, "Table input URV"));
            }

            // With a scaled entry count of 5, rows 0 to 4 are exported with titles "1.
            // Linearisation table input" to "5. Linearisation table input".
            for (var i = 0; i < (int)tableConfig.EntryCountParameter.ScaledValue; i++)
            {
                parameters.Add(AddTitleToParameter(tableConfig.InputTableParameterList[i].Parameter, $"{i + 1}. Linearisation table input"));
            }

            for (var i = 0; i < (int)tableConfig.EntryCountParameter.ScaledValue; i++)
            {
                parameters.Add(AddTitleToParameter(tableConfig.OutputTableParameterList[i].Parameter, $"{i + 1}. Linearisation table output"));
            }

            return parameters;
        }

        /// <summary>
        /// Accepts only sensors whose device model has a table-enable parameter. On success it also
        /// switches DeviceModel, re-subscribes the type class parameter and updates IsVisible.
        /// </summary>
        public virtual bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not ISensor sensor) return false;

            var model = GetDeviceModelFor(sensor);

            if (model?.HasParameter<ILinearizationTableEnableParameter>() != true) return false;

            DeviceModel = model;
            SetupTypeClassParamIfRequired();
            IsVisible = CheckVisibility();
            return true;
        }

        protected abstract void InitializeParameterTables();
        protected abstract bool CheckVisibility();
        protected abstract LinearisationTableConfiguration GetActiveConfig();
        protected abstract string GetLeftHeaderText();
        protected abstract string GetRightHeaderText();

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Items that are not sensors get only the base update.
            if (item.ItemModel is not ISensor) return;

            SetupTypeClassParamIfRequired();
            IsVisible = CheckVisibility();
            UpdateConfiguration();
        }

        public override void Dispose()
        {
            TypeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            _tableEnableParameter?.UnsubscribeValueChanged(TableEnableParameter_ValueChanged);

            base.Dispose();
        }

        protected override string GetAdditionalBusyIndicatorText()
        {
            return $"Loading table values from device";
        }

        /// <summary>
        /// Tables are built first so that GetActiveConfig has data when AddLinearisationTable runs.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeParameterTables();
            SetupTypeClassParamIfRequired();

            // Detaching before re-subscribing prevents duplicate handlers when initialisation runs
            // more than once.
            _tableEnableParameter?.UnsubscribeValueChanged(TableEnableParameter_ValueChanged);
            if (DeviceModel.HasParameter<ILinearizationTableEnableParameter>())
            {
                _tableEnableParameter = DeviceModel.GetParameter<ILinearizationTableEnableParameter>();
                _tableEnableParameter?.SubscribeValueChanged(TableEnableParameter_ValueChanged);
            }

            if (_tableEnableParameter?.Value == true)
            {
                AddLinearisationTable();
            }
        }

        protected override void SetupRelevantParameterCollection()
        {
            // No parameters are registered in the base collection; the table's parameters come
            // from GetActiveConfig instead.
            _parameterCollection = new ParameterCollection(Array.Empty<IDeviceParameter>());
        }

        protected void UpdateConfiguration()
        {
            _linearisationTableVm?.UpdateConfiguration(GetActiveConfig());
            _linearisationTableVm?.SetHeaders(GetLeftHeaderText(), GetRightHeaderText());
        }

        /// <summary>
        /// Passed to the table view model as a delegate, so an override is evaluated when the table
        /// calls it, not when the table is built.
        /// </summary>
        protected virtual bool TableCalculationActive()
        {
            return true;
        }

        private IDeviceParameter AddTitleToParameter(IDeviceParameter parameter, string title)
        {
            // The title is set on the parameter object itself, so it stays after the export list
            // is discarded.
            parameter.Title = title;
            return parameter;
        }

        private void AddLinearisationTable()
        {
            // Existing components are disposed first so that enabling the table again does not
            // stack a second table.
            if (DeviceDocComponents.Any())
            {
                DisposeDeviceDocComponents();
            }
            _linearisationTableVm = this.AddDeviceDocComponent<LinearisationTableViewModel>(new LinearisationTableViewModel(GetActiveConfig(), TableCalculationActive));
            _linearisationTableVm.SetHeaders(GetLeftHeaderText(), GetRightHeaderText());
        }

        private void TableEnableParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // True rebuilds the table from the active configuration; false removes all doc
            // components.
            if (_tableEnableParameter.Value)
            {
                AddLinearisationTable();
            }
            else
            {
                DisposeDeviceDocComponents();
            }
        }

        private void SetupTypeClassParamIfRequired()
        {
            // The old parameter's handler is removed before the reference is replaced, so a
            // previous device model stops triggering updates.
            TypeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            if (DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                TypeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
                TypeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);
            }
        }

        /// <summary>
        /// A type class change re-evaluates visibility and reapplies the active configuration and
        /// headers to the existing table.
        /// </summary>
        private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            IsVisible = CheckVisibility();
            UpdateConfiguration();
        }
    }
}
