/*
 * Shows a byte array source value as dash-separated hex and, when the source signal's output can
 * be written, lets the user edit that text and write it back. The constructor decides whether the
 * value is writable and builds a validator from the output signal's bit length. IDataErrorInfo
 * validation sets Error, and CommitEdit writes only when Error is empty. PauseUpdate and
 * UnpauseUpdate bracket an edit so that incoming values do not overwrite the text being typed.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.HexView
{
    [Indicator(typeof(byte[]), true)]
    [System.ComponentModel.DisplayName("Hex view indicator")]
    public sealed class HexViewIndicatorViewModel : IndicatorViewModel<byte[]>, IDataErrorInfo
    {
        private readonly OctetStringInputValidator _validator;
        private readonly IWritableSignal _writableSignal;

        private string _displayValue;
        private int _length;

        public HexViewIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // If any step fails, IsWritable stays false and _validator stays null, so validation
            // reports no error and CommitEdit writes nothing.
            if (!(parameters.TileContentSource is SignalContentSource signalSource))
            {
                return;
            }

            if (!(signalSource.Signal is SignalPair signalPair))
            {
                return;
            }

            if (!(signalPair.OutputSignal is IWritableSignal writableSignal))
            {
                return;
            }

            this.IsWritable = true;
            this._writableSignal = writableSignal;

            var bitLength = this._writableSignal.MetaData.FirstOfType<BitLengthMetaData>().BitLength;

            this._validator = new OctetStringInputValidator(bitLength);
        }

        /// <summary>
        /// Can be used by the UI to read-only or read-write mode
        /// </summary>
        public bool IsWritable { get; }

        public string DisplayValue
        {
            get => this._displayValue;
            set => this.Set(ref this._displayValue, value);
        }

        public int Length
        {
            get => _length;
            set => this.Set(ref _length, value);
        }

        /// <summary>
        /// Every property name gets the same DisplayValue validation, and a null DisplayValue
        /// reports no error.
        /// </summary>
        public string this[string columnName] => ValidateDisplayValue();

        public string Error { get; private set; }

        public void CommitEdit()
        {
            if (Error.IsNullOrEmpty())
            {

                if (this._writableSignal is IWritableSignal<byte[]> writableSignal)
                {

                    // A pair that is not hex, such as "0G", yields null and nothing is written.
                    var bytes = HexStringToByteArray(this.DisplayValue);

                    if (bytes != null)
                    {
                        writableSignal.Write(bytes);
                    }

                }
            }


        }

        private static byte[] HexStringToByteArray(string hexString)
        {
            // Accepts 0x prefixes, commas, dashes and whitespace as separators, so the display
            // format "01-02" is read back as the pairs "01", "02".
            hexString = Regex.Replace(hexString, @"(0x|,|-|\s+)", "");

            // Length / 2 rounds down: "ABC" gives one byte, 0xAB, and the last digit is not read.
            var bytes = new byte[hexString.Length / 2];

            for (var i = 0; i < bytes.Length; i++)
            {
                try
                {
                    bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return bytes;
        }

        public void CancelEdit()
        {

        }

        public void PauseUpdate()
        {
            _paused = true;
        }

        public void UnpauseUpdate()
        {
            _paused = false;
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            // While paused, incoming values are skipped and not replayed on unpause; the text
            // refreshes on the next source change.
            if (_paused)
            {
                return;
            }
            if (this.Content == null)
            {
                this.Length = 0;
                this.DisplayValue = null;
                return;
            }

            this.Length = this.Content.Length;
            // BitConverter gives uppercase pairs joined by dashes, so {1, 2, 10} becomes
            // "01-02-0A", which HexStringToByteArray reads back.
            this.DisplayValue = BitConverter.ToString(this.Content);
        }

        private string ValidateDisplayValue()
        {
            // Error is recomputed on every validation call and is null when there is no validator.
            this.Error = this._validator?.ValidateInput(this.DisplayValue);
            return this.DisplayValue == null
                ? string.Empty
                : this.Error;
        }

        private bool _paused = false;
    }
}
