/*
 * Gives an indicator a way to write a value back to a signal. At construction the tile's content
 * source is inspected, and only a signal source whose signal is a SignalPair gets a write
 * function, which is chosen by the element type of the pair's writable output signal. Other
 * sources leave TryWriteFunc null. An output type that is not handled makes the constructor throw.
 * Each write converts the incoming object to that type, and any failure is logged and reported as
 * false.
 */
using System;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public abstract class NumericPdoIndicatorViewModelBase
        : IndicatorViewModel<object, EmptyIndicatorConfigurationViewModel>
    {
        /// <summary>
        /// Null unless the content source is a signal pair with a handled output type, so callers
        /// need a null check before invoking it.
        /// </summary>
        protected Func<object, bool> TryWriteFunc;

        protected NumericPdoIndicatorViewModelBase(IndicatorConstructionParameters parameters) : base(parameters)
        {
            SetWriteAction(parameters.TileContentSource);
        }

        protected abstract ILogger Logger { get; }

        protected void SetWriteAction(ITileContentSource tileContentSource)
        {
            if (!(tileContentSource is ISignalContentSource signalContentSource))
                return;
            if (!(signalContentSource.Signal is SignalPair pair))
                return;
            var outputSignal = pair.OutputSignal;

            switch (outputSignal)
            {
                case IWritableSignal<ulong> ioLinkSignal:
                    // Convert.ToUInt64 runs inside the action that TryWrite wraps. A value such as
                    // -1 therefore throws OverflowException there, and the write returns false
                    // instead of propagating.
                    TryWriteFunc = value => TryWrite(v => ioLinkSignal.Write(Convert.ToUInt64(v)), value);
                    break;
                case IWritableSignal<long> ioLinkSignal:
                    TryWriteFunc = value => TryWrite(v => ioLinkSignal.Write(Convert.ToInt64(v)), value);
                    break;
                case IWritableSignal<float> ioLinkSignal:
                    TryWriteFunc = value => TryWrite(v => ioLinkSignal.Write(Convert.ToSingle(v)), value);
                    break;
                case IWritableSignal<int> ioLinkSignal:
                    TryWriteFunc = value => TryWrite(v => ioLinkSignal.Write(Convert.ToInt32(v)), value);
                    break;
                case IWritableSignal<uint> ioLinkSignal:
                    TryWriteFunc = value => TryWrite(v => ioLinkSignal.Write(Convert.ToUInt32(v)), value);
                    break;
                default:
                    // Because SetWriteAction is called from the constructor, this exception stops
                    // the indicator from being created.
                    throw new NotImplementedException(
                        $"Output signal of type {pair.OutputSignal.GetType()} is not supported");
            }
        }

        private bool TryWrite(Action<object> writeAction, object value)
        {
            try
            {
                writeAction(value);
                return true;
            }
            catch (Exception e)
            {
                // Conversion errors and errors from Write both end up here. The value is logged,
                // and false tells the caller that nothing was written.
                Logger.Error(e, $"Error while trying to write value {value}");
                return false;
            }
        }
    }
}
