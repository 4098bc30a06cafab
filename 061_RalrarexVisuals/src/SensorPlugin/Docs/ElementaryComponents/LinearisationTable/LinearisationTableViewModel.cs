/*
 * Drives a linearisation table editor in which each row pairs an input and an output table
 * parameter, split between a left and a right column. Initialize reads the entry-count parameter
 * and creates one row per possible entry. It then sets the visible counts, pins the first and last
 * used rows to the LRV and URV values, and sets visibility and read-only flags. It also subscribes
 * to the entry count and the four range parameters. When one of these changes, the optional
 * condition allows it, and the shown end points or row count no longer match, the table is redrawn
 * and the used rows are filled by linear interpolation.
 */
using Ralrarex.Common.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

public class LinearisationTableViewModel : Screen, IDeviceDocComponent
{
    /// <summary>
    /// Optional gate; when it returns false, parameter changes are ignored and the table is left as
    /// it is.
    /// </summary>
    private readonly Func<bool> _calculationActiveCondition;
    /// <summary>
    /// Visible rows per column, recomputed by SetLimits before any drawing, so the initial 15 is
    /// only a placeholder.
    /// </summary>
    private int _maxLeftEntries = 15;
    private int _maxRightEntries = 15;
    private string _leftHeader;
    private string _rightHeader;
    /// <summary>
    /// Entry-count parameter: its ScaledValue is the number of used rows, and its Limiter.Max is
    /// the number of rows created.
    /// </summary>
    private INumericParameter _rowCountVariable;
    private LinearisationTableConfiguration _tableConfig;

    public ObservableCollection<LinearisationInputOutputViewModel> LeftSideViewModels { get; set; } = new();
    public ObservableCollection<LinearisationInputOutputViewModel> RightSideViewModels { get; set; } = new();

    public LinearisationTableViewModel(LinearisationTableConfiguration tableConfig, Func<bool> calculationActiveCondition = null)
    {
        _tableConfig = tableConfig;
        _calculationActiveCondition = calculationActiveCondition;
        Initialize();
    }

    public string LeftHeader
    {
        get => _leftHeader;
        set => Set(ref _leftHeader, value);
    }

    public string RightHeader
    {
        get => _rightHeader;
        set => Set(ref _rightHeader, value);
    }

    /// <summary>
    /// SetLimits raises the change notification for this property whenever the counts are
    /// recomputed.
    /// </summary>
    public bool RightHeadersVisible => _maxRightEntries > 0;

    public void Dispose()
    {
        UnsubscribeVariableChangeListeners();
    }

    public void SetHeaders(string leftHeader, string rightHeader)
    {
        LeftHeader = leftHeader;
        RightHeader = rightHeader;
    }

    public void UpdateConfiguration(LinearisationTableConfiguration tableConfig)
    {
        // Teardown and rebuilding run on the UI thread because the bound collections are cleared
        // and refilled.
        Execute.OnUIThread(() =>
        {
            UnsubscribeVariableChangeListeners();
            UndoChanges();
            LeftSideViewModels.Clear();
            RightSideViewModels.Clear();

            _tableConfig = tableConfig;
            Initialize();
        });
    }

    private void UndoChanges()
    {
        foreach (var inputOutput in LeftSideViewModels)
            inputOutput.InputValueVm.UpdateDisplayedValue();
        foreach (var inputOutput in RightSideViewModels)
            inputOutput.InputValueVm.UpdateDisplayedValue();
    }

    private void Initialize()
    {
        // Order matters: the entry-count parameter must be set before rows are created, and the
        // rows must exist before DrawTable indexes them.
        InitializeMaxRowVariable();
        InitInputOutputViewModels();
        DrawTable();
        SetupVariableChangeListeners();
    }

    private void SetupVariableChangeListeners()
    {
        _tableConfig.InputValueLrvParameter.SubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.InputValueUrvParameter.SubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.OutputValueLrvParameter.SubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.OutputValueUrvParameter.SubscribeValueChanged(SourceVariable_ValueChanged);
    }

    private void UnsubscribeVariableChangeListeners()
    {
        if (_rowCountVariable != null)
        {
            _rowCountVariable.UnsubscribeValueChanged(SourceVariable_ValueChanged);
        }

        _tableConfig.InputValueLrvParameter.UnsubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.InputValueUrvParameter.UnsubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.OutputValueLrvParameter.UnsubscribeValueChanged(SourceVariable_ValueChanged);
        _tableConfig.OutputValueUrvParameter.UnsubscribeValueChanged(SourceVariable_ValueChanged);

        _rowCountVariable?.UnsubscribeValueChanged(SourceVariable_ValueChanged);
    }

    private void InitializeMaxRowVariable()
    {
        // Detaches the previous configuration's entry-count parameter, so a reconfiguration does
        // not keep the old subscription alive.
        _rowCountVariable?.UnsubscribeValueChanged(SourceVariable_ValueChanged);

        _rowCountVariable = _tableConfig.EntryCountParameter;
        _rowCountVariable.SubscribeValueChanged(SourceVariable_ValueChanged);
    }

    /// <summary>
    /// Shared handler for the entry count and the four range parameters.
    /// </summary>
    private void SourceVariable_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        if (_calculationActiveCondition != null && !_calculationActiveCondition())
        {
            return;
        }

        if (RedrawNeeded())
        {
            RedrawTable();
        }
    }

    private bool RedrawNeeded()
    {
        // A row-count change is detected by comparing the visible rows of both columns with the
        // entry-count value.
        var rowCountChanged = _maxRightEntries + _maxLeftEntries != (int)_rowCountVariable.ScaledValue;
        var redraw = rowCountChanged;

        if (_tableConfig.InputValueLrvParameter != null)
        {
            // The output LRV falls back to 4 when the configuration has no output LRV parameter,
            // the same fallback used when writing the table.
            var wantedOutputLrv = _tableConfig.OutputValueLrvParameter?.ScaledValue ?? 4;
            var wantedInputLrv = _tableConfig.InputValueLrvParameter.ScaledValue;

            var firstInputRow = LeftSideViewModels.First().InputValueVm;
            var firstOutputRow = LeftSideViewModels.First().OutputValueVm;

            // Compares the text the first row displays with the wanted values, so drifted end
            // points also trigger a redraw; the text must parse as a double in the current
            // culture.
            var inputLrv = double.Parse(firstInputRow.GetText());
            var outputLrv = double.Parse(firstOutputRow.GetText());
            var inputLrvChanged = !inputLrv.Equals(wantedInputLrv) || !outputLrv.Equals(wantedOutputLrv);

            redraw |= inputLrvChanged;
        }

        if (_tableConfig.InputValueUrvParameter != null && _maxLeftEntries > 0)
        {
            var wantedOutputUrv = _tableConfig.OutputValueUrvParameter?.ScaledValue ?? 20;
            var wantedInputUrv = _tableConfig.InputValueUrvParameter.ScaledValue;

            // The URV row is the last visible row of the right column, or of the left column when
            // the right column has no entries.
            var lastInputRow = _maxRightEntries > 0
                                   ? RightSideViewModels.Last(x => x.IsVisible).InputValueVm
                                   : LeftSideViewModels.Last(x => x.IsVisible).InputValueVm;

            var lastOutputRow = _maxRightEntries > 0
                                    ? RightSideViewModels.Last(x => x.IsVisible).OutputValueVm
                                    : LeftSideViewModels.Last(x => x.IsVisible).OutputValueVm;

            var inputUrv = double.Parse(lastInputRow.GetText());
            var outputUrv = double.Parse(lastOutputRow.GetText());
            var inputUrvChanged = !inputUrv.Equals(wantedInputUrv) || !outputUrv.Equals(wantedOutputUrv);

            redraw |= inputUrvChanged;
        }

        return redraw;
    }

    private void RedrawTable()
    {
        DrawTable();
        // DrawTable only pins the end rows; ApplyLinearisation then rewrites every used row with
        // evenly spaced values, replacing any edited intermediate values.
        ApplyLinearisation();
    }
    private void DrawTable()
    {
        SetLimits();
        SetValuesOfLimitingParameters();
        SetVisibilityForLeftSide();
        SetVisibilityForRightSide();
        ApplyReadWriteAccess();
    }

    private void ApplyReadWriteAccess()
    {
        // Only the last visible row is made read-only, taken from the right column if it has
        // entries and otherwise from the left. Left row 0 keeps the read-only flag it was given at
        // creation.
        if (_maxRightEntries > 0)
        {
            for (var i = 0; i < _maxRightEntries; i++)
                RightSideViewModels[i].IsReadOnly = i == _maxRightEntries - 1;

            for (var i = 1; i < _maxLeftEntries; i++)
                LeftSideViewModels[i].IsReadOnly = false;
        }
        else
        {
            for (var i = 1; i < _maxLeftEntries; i++)
                LeftSideViewModels[i].IsReadOnly = i == _maxLeftEntries - 1;
        }
    }

    private void SetValuesOfLimitingParameters()
    {
        // With zero used rows the table parameters are left untouched.
        var maxRows = (int)_rowCountVariable.ScaledValue;
        if (maxRows == 0)
            return;

        _tableConfig.InputTableParameterList.First().Parameter.ScaledValue = _tableConfig.InputValueLrvParameter.ScaledValue;
        _tableConfig.OutputTableParameterList.First().Parameter.ScaledValue = _tableConfig.OutputValueLrvParameter?.ScaledValue ?? 4d;
        LeftSideViewModels.First().UpdateDisplayedValues();

        // Last visible row; with a maximum of 30 and 20 used rows this is right-column index 4,
        // which holds parameter index 19.
        var lastViewModel = _maxRightEntries > 0 ? RightSideViewModels[_maxRightEntries - 1] : LeftSideViewModels[_maxLeftEntries - 1];

        // Parameter index maxRows - 1 is the last used entry; ToArray provides the indexed access.
        _tableConfig.InputTableParameterList.ToArray()[maxRows - 1].Parameter.ScaledValue = _tableConfig.InputValueUrvParameter.ScaledValue;
        _tableConfig.OutputTableParameterList.ToArray()[maxRows - 1].Parameter.ScaledValue = _tableConfig.OutputValueUrvParameter?.ScaledValue ?? 20d;
        lastViewModel.UpdateDisplayedValues();
    }

    private void SetVisibilityForRightSide()
    {
        for (var i = 0; i < RightSideViewModels.Count; i++)
        {
            if (i >= _maxRightEntries)
            {
                RightSideViewModels[i].IsVisible = false;
            }
            else
            {
                RightSideViewModels[i].IsVisible = true;
            }
        }
    }

    private void SetVisibilityForLeftSide()
    {
        for (var i = 0; i < LeftSideViewModels.Count; i++)
        {
            if (i >= _maxLeftEntries)
            {
                LeftSideViewModels[i].IsVisible = false;
            }
            else
            {
                LeftSideViewModels[i].IsVisible = true;
            }
        }
    }

    private void ApplyLinearisation()
    {
        var maxRows = (int)_rowCountVariable.ScaledValue;
        if (maxRows == 0)
            return;

        var inputParameters = _tableConfig.InputTableParameterList.ToArray();
        var outputParameters = _tableConfig.OutputTableParameterList.ToArray();

        var outputLrv = _tableConfig.OutputValueLrvParameter?.ScaledValue ?? 4;
        var outputUrv = _tableConfig.OutputValueUrvParameter?.ScaledValue ?? 20;

        // The range is divided into maxRows - 1 steps. For example, input 0 to 100 with 5 rows
        // gives 25, so the rows hold 0, 25, 50, 75 and 100. With the output fallbacks 4 and 20,
        // the output increment is 4.
        var inputIncrement = (_tableConfig.InputValueUrvParameter.ScaledValue - _tableConfig.InputValueLrvParameter.ScaledValue) / (maxRows - 1);
        var outputIncrement = (outputUrv - outputLrv) / (maxRows - 1);

        inputParameters[0].Parameter.ScaledValue = _tableConfig.InputValueLrvParameter.ScaledValue;
        outputParameters[0].Parameter.ScaledValue = outputLrv;

        for (var i = 1; i < maxRows - 1; i++)
        {
            inputParameters[i].Parameter.ScaledValue = inputParameters[0].Parameter.ScaledValue + i * inputIncrement;
        }

        for (var i = 1; i < maxRows - 1; i++)
        {
            outputParameters[i].Parameter.ScaledValue = outputParameters[0].Parameter.ScaledValue + i * outputIncrement;
        }

        // The last used row takes the URV directly instead of an interpolated sum. With a single
        // row both loops are empty, and index 0 ends up holding the URV.
        inputParameters[maxRows - 1].Parameter.ScaledValue = _tableConfig.InputValueUrvParameter.ScaledValue;
        outputParameters[maxRows - 1].Parameter.ScaledValue = outputUrv;

        foreach (var item in LeftSideViewModels)
        {
            item.UpdateDisplayedValues();
        }

        foreach (var item in RightSideViewModels)
        {
            item.UpdateDisplayedValues();
        }
    }

    private void SetLimits()
    {
        var maxRows = (int)_rowCountVariable.ScaledValue;

        // The left column shows at most 15 used rows, and the right column's count grows as the
        // row count nears its maximum. For example, with a maximum of 30 and 20 rows, left is 15
        // and right is 15 - (30 - 20) = 5.
        _maxLeftEntries = Math.Min(15, maxRows);
        _maxRightEntries = Math.Max(0, 15 - ((int)_rowCountVariable.Limiter.Max - maxRows));

        NotifyOfPropertyChange(nameof(RightHeadersVisible));
    }

    private void InitInputOutputViewModels()
    {
        SetLimits();

        var inputChildren = _tableConfig.InputTableParameterList.ToArray();
        var outputChildren = _tableConfig.OutputTableParameterList.ToArray();

        // Creates a row for every possible entry up to the maximum. Rows at or past half the
        // maximum go to the right column, so with 30 entries, indices 0 to 14 go left and 15 to 29
        // go right. Visibility later hides the unused rows.
        for (var i = 0; i < _rowCountVariable.Limiter.Max; i++)
        {
            if (i >= _rowCountVariable.Limiter.Max / 2.0)
            {
                AddToRightSideOfUi(inputChildren[i], outputChildren[i], i + 1);
            }
            else
            {
                AddToLeftSideOfUi(inputChildren[i], outputChildren[i], i + 1);
            }
        }
    }

    private void AddToLeftSideOfUi(LinearisationTableParameter inputChildren, LinearisationTableParameter outputChildren, int vmIndex)
    {
        var vm = GenerateLinearisationViewModel(inputChildren, outputChildren, vmIndex);
        // The first and the very last created rows start read-only; ApplyReadWriteAccess later
        // reassigns the flags of the visible rows.
        if (vmIndex == 1 || vmIndex == (int)_rowCountVariable.Limiter.Max)
        {
            vm.IsReadOnly = true;
        }

        LeftSideViewModels.Add(vm);
    }

    private void AddToRightSideOfUi(LinearisationTableParameter inputChildren, LinearisationTableParameter outputChildren, int vmIndex)
    {
        var vm = GenerateLinearisationViewModel(inputChildren, outputChildren, vmIndex);
        if (vmIndex == 1 || vmIndex == (int)_rowCountVariable.Limiter.Max)
        {
            vm.IsReadOnly = true;
        }

        RightSideViewModels.Add(vm);
    }

    private LinearisationInputOutputViewModel GenerateLinearisationViewModel(LinearisationTableParameter inputVariable,
                                                                             LinearisationTableParameter outputVariable,
                                                                             int vmIndex)
    {
        // vmIndex is the 1-based row number, one more than the parameter index.
        return new LinearisationInputOutputViewModel(inputVariable, outputVariable, vmIndex);
    }
}
