/*
 * Builds and reads grid rows of numeric parameters. Each row added holds a label view model first,
 * followed by one text box per parameter. Reading back collects the parameters of the text-box
 * cells only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.Utils
{
    public static class DeviceGroupGridViewModelExtensions
    {
        /// <summary>
        /// Adds <see cref="numberOfParametersPerRow"/> parameters per row including the <see cref="DeviceGroupTextBoxViewModel">TextBoxes</see> and the <see cref="DeviceGroupTextViewModel">TextViewModels</see> on the left side.
        /// </summary>
        public static void AddNumericParameters(this DeviceGroupGridViewModel gridViewModel, IEnumerable<INumericParameter> parameters, int numberOfParametersPerRow, Func<int, string> oneBasedRowIndexToFirstColumnTextFunc)
        {
            // MoreLinq Batch splits the parameters into rows of numberOfParametersPerRow, with the
            // last row possibly shorter: 7 parameters at 3 per row give rows of 3, 3 and 1.
            var rows = parameters.Batch(numberOfParametersPerRow);
            
            int i = 0;
            foreach (var parameterBatch in rows)
            {
                var numericParametersAsTextbox = parameterBatch.Select(x => new DeviceGroupTextBoxViewModel(x));
                
                // The pre-increment passes 1 for the first row, so the label function receives
                // one-based row numbers.
                var rowModels = new IScreen[] {new DeviceGroupTextViewModel(oneBasedRowIndexToFirstColumnTextFunc(++i)), }.Concat(numericParametersAsTextbox);

                gridViewModel.AddRow(rowModels);
            }
        }

        public static INumericParameter[] GetVisibleNumericParameters(this DeviceGroupGridViewModel gridViewModel)
        {
            // OfType drops the first-column text view models, so only parameters bound to text
            // boxes are returned, in row then column order.
            return gridViewModel.RowItems.SelectMany(x => x.ColumnItems)
                .OfType<DeviceGroupTextBoxViewModel>().Select(x => x.Parameter)
                .OfType<INumericParameter>().ToArray();
        }
    }
}
