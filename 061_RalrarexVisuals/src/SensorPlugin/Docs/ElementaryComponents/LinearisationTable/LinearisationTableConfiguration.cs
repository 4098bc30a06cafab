/*
 * Groups the parameters that make up one linearisation table: the entry count, the LRV and URV
 * range bounds for input and output, and the per-row input and output parameters. GetActiveConfig
 * returns it, and export and the table view model read it.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable
{
    public class LinearisationTableConfiguration
    {
        /// <summary>
        /// Its scaled value, cast to int, sets how many leading entries of each table list are
        /// used, so both lists must hold at least that many items.
        /// </summary>
        public INumericParameter EntryCountParameter { get; set; }
        public INumericParameter InputValueLrvParameter { get; set; }
        public INumericParameter InputValueUrvParameter { get; set; }
        public INumericParameter OutputValueLrvParameter { get; set; }
        public INumericParameter OutputValueUrvParameter { get; set; }

        /// <summary>
        /// Paired by index with OutputTableParameterList; entry i of each list forms one table row.
        /// </summary>
        public IList<LinearisationTableParameter> InputTableParameterList { get; set; }
        public IList<LinearisationTableParameter> OutputTableParameterList { get; set; }
    }
}
