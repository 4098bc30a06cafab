/*
 * Declares the contracts for turning typed editor values into display text and back. A factory
 * builds one handler per value kind. Booleans take only display formats. Signed, unsigned and
 * float handlers also take a ScalingHandler, and the two integer kinds also take a bit length. The
 * generic handler formats and parses one nullable type, with an optional maximum length when
 * formatting. The multi-format handler keeps a selected format among its available ones, takes a
 * new selection through SetSelectedFormat, and exposes SelectedFormatChanged.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.MetaData;
using MetaData = Ralrarex.Common.MetaData;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat
{
    public interface IDisplayFormatHandler
    {
        DisplayFormatType DisplayFormatType { get; }
    }

    public interface IDisplayFormatHandlerFactory
    {
        IDisplayFormatHandler<bool?> CreateForBoolean(IEnumerable<MetaData.DisplayFormat> displayFormats);

        IDisplayFormatHandler<long?> CreateForInteger(ScalingHandler scalingHandler,
                                                      IEnumerable<MetaData.DisplayFormat> displayFormats,
                                                      int bitLength);

        IDisplayFormatHandler<ulong?> CreateForUInteger(ScalingHandler scalingHandler,
                                                        IEnumerable<MetaData.DisplayFormat> displayFormats,
                                                        int bitLength);

        IDisplayFormatHandler<float?> CreateForFloat(ScalingHandler scalingHandler,
                                                     IEnumerable<MetaData.DisplayFormat> displayFormats);
    }

    public interface IDisplayFormatHandler<T> : IDisplayFormatHandler
    {
        string FormatForDisplay(T value, int? maxLength = null);

        T ParseFromDisplay(string value);
    }

    public interface IMultiDisplayFormatHandler : IDisplayFormatHandler
    {
        event EventHandler SelectedFormatChanged;
        
        MetaData.DisplayFormat SelectedFormat { get; }
        
        MetaData.DisplayFormat[] AvailableFormats { get; }
        
        void SetSelectedFormat(MetaData.DisplayFormat displayFormat);
    }
}
