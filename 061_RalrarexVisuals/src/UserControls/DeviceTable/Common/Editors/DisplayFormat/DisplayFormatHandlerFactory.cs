/*
 * Chooses display format handlers for boolean, signed, unsigned and float values from a variable's
 * list of display formats. For integers and booleans, zero or one format yields one concrete
 * handler. Two or more formats are wrapped in a MultiDisplayFormatHandler that pairs each format
 * with its own handler. Floats always get a single decimal handler. The scaling handler is passed
 * only to decimal handlers, and the bit length only to hex, binary and combined handlers.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class DisplayFormatHandlerFactory : IDisplayFormatHandlerFactory
{
    public IDisplayFormatHandler<bool?> CreateForBoolean(IEnumerable<Ralrarex.Common.MetaData.DisplayFormat> displayFormats)
    {
        // Materialising the sequence to an array means Count, FirstOrDefault and Select all walk
        // the same fixed items, so the caller's source is not re-enumerated.
        displayFormats = displayFormats.ToArray();
        // An empty list takes this branch too, and FirstOrDefault then passes the default
        // DisplayFormat value to the single-handler builder.
        if (displayFormats.Count() <= 1)
        {
            return CreateSingleBooleanDisplayFormatHandler(displayFormats.FirstOrDefault());
        }

        // Each format is paired with a handler built for that format alone. The wrapper then
        // switches between these handlers when the selected format changes.
        return new MultiDisplayFormatHandler<bool?>(
            displayFormats.Select(x => (x, CreateSingleBooleanDisplayFormatHandler(x)))
        );
    }

    public IDisplayFormatHandler<long?> CreateForInteger(
        ScalingHandler scalingHandler,
        IEnumerable<Ralrarex.Common.MetaData.DisplayFormat> displayFormats,
        int bitLength
    )
    {
        displayFormats = displayFormats.ToArray();
        if (displayFormats.Count() <= 1)
        {
            return CreateSingleIntegerDisplayFormatHandler(
                scalingHandler,
                displayFormats.FirstOrDefault(),
                bitLength
            );
        }

        // Every inner handler shares the same scalingHandler and bitLength; only the format
        // differs between them.
        return new MultiDisplayFormatHandler<long?>(
            displayFormats.Select(x => (x, CreateSingleIntegerDisplayFormatHandler(scalingHandler, x, bitLength)))
        );
    }

    public IDisplayFormatHandler<ulong?> CreateForUInteger(
        ScalingHandler scalingHandler,
        IEnumerable<Ralrarex.Common.MetaData.DisplayFormat> displayFormats,
        int bitLength
    )
    {
        displayFormats = displayFormats.ToArray();
        if (displayFormats.Count() <= 1)
        {
            return CreateSingleUIntegerDisplayFormatHandler(
                scalingHandler,
                displayFormats.FirstOrDefault(),
                bitLength
            );
        }

        // Mirrors the signed case, but builds the unsigned handler family.
        return new MultiDisplayFormatHandler<ulong?>(
            displayFormats.Select(x => (x, CreateSingleUIntegerDisplayFormatHandler(scalingHandler, x, bitLength)))
        );
    }

    public IDisplayFormatHandler<float?> CreateForFloat(
        ScalingHandler scalingHandler,
        IEnumerable<Ralrarex.Common.MetaData.DisplayFormat> displayFormats
    )
    {
        // Only the first format is looked at, so extra formats never produce a multi-format float
        // handler.
        var displayFormat = displayFormats.FirstOrDefault();
        // Only a Number format passes on its DecimalDigits. Any other type falls back to the
        // handler's default of null decimals.
        return displayFormat.Type == DisplayFormatType.Number
            ? new FloatDecDisplayFormatHandler(scalingHandler, displayFormat.DecimalDigits)
            : new FloatDecDisplayFormatHandler(scalingHandler);
    }

    private IDisplayFormatHandler<bool?> CreateSingleBooleanDisplayFormatHandler(
        Ralrarex.Common.MetaData.DisplayFormat displayFormat
    )
    {
        // Every type other than Number, including Text, Hex or Bin, gets the true/false word
        // handler.
        if (displayFormat.Type == DisplayFormatType.Number)
        {
            return new BooleanNumberDisplayFormatHandler();
        }

        return new BooleanTextDisplayFormatHandler();
    }

    private IDisplayFormatHandler<long?> CreateSingleIntegerDisplayFormatHandler(
        ScalingHandler scalingHandler,
        Ralrarex.Common.MetaData.DisplayFormat displayFormat,
        int bitLength
    )
    {
        // Types without a case here fall back to decimal without DecimalDigits. Hex, Bin and
        // CombinedDecHex ignore scaling and use only the bit length.
        return displayFormat.Type switch
        {
            DisplayFormatType.Number => new IntegerDecDisplayFormatHandler(scalingHandler, displayFormat.DecimalDigits),
            DisplayFormatType.Hex => new IntegerHexDisplayFormatHandler(bitLength),
            DisplayFormatType.Bin => new IntegerBinDisplayFormatHandler(bitLength),
            DisplayFormatType.CombinedDecHex => new DecHexCombinedIntegerDisplayFormatHandler(bitLength),
            _ => new IntegerDecDisplayFormatHandler(scalingHandler),
        };
    }

    private IDisplayFormatHandler<ulong?> CreateSingleUIntegerDisplayFormatHandler(
        ScalingHandler scalingHandler,
        Ralrarex.Common.MetaData.DisplayFormat displayFormat,
        int bitLength
    )
    {
        // Same mapping as the signed builder, but for ulong values.
        return displayFormat.Type switch
        {
            DisplayFormatType.Number => new UIntegerDecDisplayFormatHandler(
                scalingHandler,
                displayFormat.DecimalDigits
            ),
            DisplayFormatType.Hex => new UIntegerHexDisplayFormatHandler(bitLength),
            DisplayFormatType.Bin => new UIntegerBinDisplayFormatHandler(bitLength),
            DisplayFormatType.CombinedDecHex => new DecHexCombinedUIntegerDisplayFormatHandler(bitLength),
            _ => new UIntegerDecDisplayFormatHandler(scalingHandler),
        };
    }
}
