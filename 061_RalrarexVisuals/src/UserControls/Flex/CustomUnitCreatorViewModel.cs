/*
 * Lets the user draw an 8-row by 20-column pixel bitmap that is stored in a collection of 32-bit
 * parameters. Each column is one byte whose bit y is row y, and the bytes are packed four at a
 * time into each parameter's uint value. Pixels are kept row-major, so cell (x, y) is at index y *
 * 20 + x. The grid is loaded from the parameters on construction and redrawn on the UI thread when
 * any parameter value changes. On deactivation the view model unsubscribes and then writes the
 * grid back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Caliburn.Micro;
using System.Threading;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.Flex;

public class CustomUnitCreatorViewModel : Screen, IDisposable
{
    private readonly ParameterCollection _parameterCollection;
    private ObservableCollection<UnitPixel> _pixels;

    public CustomUnitCreatorViewModel(ParameterCollection parameterCollection)
    {
        _parameterCollection = parameterCollection ?? throw new ArgumentNullException(nameof(parameterCollection));
        Initialize();
    }

    /// <summary>
    /// Eight rows match the eight bits of the byte that encodes each column.
    /// </summary>
    public ushort RowsCount => 8;
    public ushort ColumnsCount => 20;

    public ObservableCollection<UnitPixel> Pixels
    {
        get => _pixels;
        set
        {
            _pixels = value;
            NotifyOfPropertyChange(nameof(Pixels));
        }
    }

    public void Dispose()
    {
        UnSubscribedValueChange();
    }

    public void PixelClick(object sender)
    {
        if (sender is UnitPixel pixel)
        {
            pixel.Active = !pixel.Active;
        }
    }

    public void InvertAllClick()
    {
        foreach (var pixel in _pixels)
        {
            pixel.Active = !pixel.Active;
        }
    }

    public void ClearClick()
    {
        foreach (var pixel in _pixels)
        {
            pixel.Active = false;
        }
    }

    public void ResetClick()
    {
        // Rebuilds the grid from the current parameter values, which discards unsaved edits. The
        // explicit notification is needed because Initialize assigns the field directly and
        // bypasses the Pixels setter.
        Initialize();
        NotifyOfPropertyChange(nameof(Pixels));
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        // Unsubscribes first, so the value changes made by the save no longer reach
        // OnValueChanged.
        UnSubscribedValueChange();
        await Task.Run(SaveCustomUnit, cancellationToken);
        await base.OnDeactivateAsync(close, cancellationToken);
    }

    private void UnSubscribedValueChange()
    {
        foreach (var customUnit in _parameterCollection.Parameters)
        {
            customUnit.UnsubscribeValueChanged(OnValueChanged);
        }
    }

    private void SaveCustomUnit()
    {
        var data = ConvertPixelsToParameter();
        var i = 0;
        foreach (var customUnit in _parameterCollection.Parameters)
        {
            // Parameter n reads bytes 4n to 4n+3 in machine byte order. With 20 bytes, five
            // parameters hold the whole grid, and a sixth would read past the array and throw.
            var value = BitConverter.ToUInt32(data, i++ * 4);
            customUnit.ValueObject = value;
        }
    }

    /// <summary>
    /// Parameters with a null value are skipped, which shifts later bytes forward, and SetPixels
    /// treats any missing bytes as unlit columns.
    /// </summary>
    private byte[] GetData()
    {
        var list = new List<byte>();
        foreach (var parameter in _parameterCollection.Parameters)
        {
            if (parameter.ValueObject != null)
            {
                list.AddRange(BitConverter.GetBytes(Convert.ToUInt32(parameter.ValueObject)));
            }
        }

        return list.ToArray();
    }

    private void SetPixels()
    {
        var data = GetData();
        for (var i = 0; i < ColumnsCount; i++)
        {
            for (var y = 0; y < RowsCount; y++)
            {
                // Column i lights row y when bit y of data[i] is set, e.g. byte 0x05 lights rows 0
                // and 2. Columns past the end of the data stay unlit.
                var active = i < data.Length && (data[i] & (1 << y)) != 0;
                // Replacing the item, rather than setting Active, raises a collection change for
                // that slot.
                Pixels[y * ColumnsCount + i] = new UnitPixel(active);
            }
        }
    }

    private byte[] ConvertPixelsToParameter()
    {
        var data = new byte[ColumnsCount];
        for (var x = 0; x < ColumnsCount; x++)
        {
            byte b = 0;
            for (var y = 0; y < RowsCount; y++)
            {
                // This is the inverse of SetPixels, rebuilding each column's byte from rows 0 to
                // 7.
                if (Pixels[(y * ColumnsCount) + x].Active)
                    b |= (byte)(1 << y);
            }

            data[x] = b;
        }

        return data;
    }

    private void OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // SetPixels replaces items of the bound collection, so it is marshalled to the UI thread
        // whatever thread raised the change.
        Execute.OnUIThread(SetPixels);
    }

    private void Initialize()
    {
        foreach (var customUnit in _parameterCollection.Parameters)
        {
            customUnit.SubscribeValueChanged(OnValueChanged);
        }

        // All 160 placeholders must exist before SetPixels, because SetPixels assigns by index.
        _pixels = new ObservableCollection<UnitPixel>();
        for (var row = 0; row < RowsCount; row++)
        {
            for (var col = 0; col < ColumnsCount; col++)
            {
                _pixels.Add(new UnitPixel(false));
            }
        }

        SetPixels();
    }
}

public class UnitPixel : PropertyChangedBase
{
    private bool _active;

    public UnitPixel(bool active = false)
    {
        Active = active;
    }

    /// <summary>
    /// Derived from Active; the Active setter raises the change notification for this property too.
    /// </summary>
    public Brush Color => Active ? Brushes.Black : Brushes.White;

    public bool Active
    {
        get => _active;
        set
        {
            Set(ref _active, value);
            NotifyOfPropertyChange(nameof(Color));
        }
    }
}
