/*
 * Lets a user send raw diagnostic requests to the sensor of the selected item and records each
 * outcome in a bindable history list. The bound text properties Did, Rid, Data and RoutineArgs
 * hold hex input. Each request method first parses them; if parsing fails it shows a message box
 * and sends nothing, otherwise it awaits the sensor client call. The call's success or failure is
 * not rethrown but becomes a SdlReadViewModel row appended to History. The sensor used is the one
 * stored by the last UpdateCurrentItem call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Sdl
{
    public class RawSdlDocViewModel : DocViewModelBase
    {
        /// <summary>
        /// Default data identifier shown before the user types; it is parsed as hex like any other
        /// entry.
        /// </summary>
        private string _did = "F181";
        private string _rid;
        private string _data;
        private string _routineArgs;
        private ISdlSensor _sensor;
        /// <summary>
        /// One row per sent request, each appended at the end; nothing here removes rows.
        /// </summary>
        public BindableCollection<SdlReadViewModel> History { get; set; } = new();

        public RawSdlDocViewModel()
        {
            DisplayName = "Raw SDL";
        }
        public string Did
        {
            get => _did;
            set => Set(ref _did, value);
        }

        public string Rid
        {
            get => _rid;
            set => Set(ref _rid, value);
        }

        public string Data
        {
            get => _data;
            set => Set(ref _data, value);
        }

        public string RoutineArgs
        {
            get => _routineArgs;
            set => Set(ref _routineArgs, value);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Null when the item is not an ISdlSensor.
            _sensor = item?.ItemModel as ISdlSensor;
        }

        /// <summary>
        /// On success the row holds the returned bytes as its result, and on failure the exception
        /// message; no parameter is recorded in either case.
        /// </summary>
        public async void ReadDataByIdentifier()
        {
            ushort did;
            try
            {
                did = ParseDid();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid date entered:" + ex.Message);
                return;
            }

            try
            {
                var data = await _sensor.Client.ReadDataByIdentifierAsync(did);
                History.Add(new SdlReadViewModel("RDBI", did, null, data, null));
            }
            catch (Exception exception)
            {
                History.Add(new SdlReadViewModel("RDBI", did, null, null, exception.Message));
            }
        }

        /// <summary>
        /// Both inputs are parsed before anything is sent, so a bad data string stops the write
        /// even when the identifier is valid. The row keeps the sent bytes as its parameter in both
        /// outcomes.
        /// </summary>
        public async void WriteDataByIdentifier()
        {
            byte[] data;
            ushort did;

            try
            {
                did = ParseDid();
                data = ParseData();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid date entered:" + ex.Message);
                return;
            }

            try
            {
                await _sensor.Client.WriteDataByIdentifierAsync(did, data);
                History.Add(new SdlReadViewModel("WDBI", did, data, null, null));
            }
            catch (Exception exception)
            {
                History.Add(new SdlReadViewModel("WDBI", did, data, null, exception.Message));
            }
        }

        public async void RoutineControl(RoutineControlType routineControlType)
        {
            // Set inside the switch before the awaited call, so a row added from the catch still
            // names the routine service that failed.
            var service = string.Empty;
            byte[] rargs;
            ushort rid;
            try
            {
                rid = ParseRoutineId();
                rargs = ParseRoutineArgs();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid date entered:" + ex.Message);
                return;
            }

            try
            {
                // Stop returns no bytes, so its row gets this empty array rather than null as its
                // result.
                var result = Array.Empty<byte>();
                switch (routineControlType)
                {
                    case RoutineControlType.Start:
                        service = "RC STR";
                        result = await _sensor.Client.RoutineControlStartAsync(rid, rargs);
                        break;
                    case RoutineControlType.Stop:
                        service = "RC STP";
                        await _sensor.Client.RoutineControlStopAsync(rid, rargs);
                        break;
                    case RoutineControlType.RequestResults:
                        service = "RC RRR";
                        result = await _sensor.Client.RoutineControlRequestResultsAsync(rid, rargs);
                        break;
                }

                History.Add(new SdlReadViewModel(service, rid, rargs, result, null));
            }
            catch (Exception exception)
            {
                History.Add(new SdlReadViewModel(service, rid, rargs, null, exception.Message));
            }
        }
        /// <summary>
        /// Pairs this view model with SdlRawPage items only.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SdlRawPage;
        }

        /// <summary>
        /// Removes every "0x" anywhere in the text, not just a leading one, and writes the cleaned
        /// text back to the bound property so the input box shows it; "0x12 0xAB" becomes "12 AB"
        /// and parses to {0x12, 0xAB}.
        /// </summary>
        private byte[] ParseData()
        {
            Data = Data?.Replace("0x", string.Empty).Trim();
            return ParseHexString(Data);
        }

        private byte[] ParseRoutineArgs()
        {
            RoutineArgs = RoutineArgs?.Replace("0x", string.Empty).Trim();
            return ParseHexString(RoutineArgs);
        }

        /// <summary>
        /// A null Rid or a value above FFFF throws here, and the caller's catch turns that into a
        /// message box.
        /// </summary>
        private ushort ParseRoutineId()
        {
            Rid = Rid.Replace("0x", string.Empty).Trim();
            return ushort.Parse(Rid, NumberStyles.HexNumber);
        }

        /// <summary>
        /// The default "F181" parses to 0xF181, which is 61825.
        /// </summary>
        private ushort ParseDid()
        {
            Did = Did.Replace("0x", string.Empty).Trim();
            return ushort.Parse(Did, NumberStyles.HexNumber);
        }

        /// <summary>
        /// Splits on spaces only, so each byte must be its own token; "1234" is one token, too
        /// large for a byte, and fails. Bad tokens are all collected before throwing, so "12 G1
        /// 345" fails with "G1;345". Null, empty or all-space text gives an empty array.
        /// </summary>
        private byte[] ParseHexString(string value)
        {
            if (value == null)
            {
                return Array.Empty<byte>();
            }

            var valuesString = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var bytes = new List<byte>();
            var exceptions = new List<string>();
            foreach (var x in valuesString)
            {
                if (byte.TryParse(x, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var receivedByte))
                {
                    bytes.Add(receivedByte);
                }
                else
                {
                    exceptions.Add(x);
                }
            }

            if (exceptions.Count > 0)
            {
                throw new FormatException("Error parsing hex values: " + string.Join(";", exceptions));
            }

            return bytes.ToArray();
        }

        public class SdlReadViewModel
        {
            /// <summary>
            /// The id is written as four hex digits, so 61825 becomes "0xF181"; a null parameter or
            /// result shows as "-".
            /// </summary>
            public SdlReadViewModel(string service, int id, byte[] parameter, byte[] result, string errorMessage)
            {
                Timestamp = DateTime.Now.ToLongTimeString();
                Id = $"0x{id:X4}";
                Service = service;
                Parameter = parameter != null ? parameter.ToHexString() : "-";
                Result = result != null ? result.ToHexString() : "-";

                if (result != null)
                {
                    Result = result.ToHexString();
                    var text = string.Empty;
                    // Results of 2, 4, 6 or 8 bytes are shown as signed and unsigned integers; any
                    // other length, including empty or 3 bytes, is decoded as ASCII text.
                    if (result.Length % 2 == 0 && result.Length != 0 && result.Length <= 8)
                    {
                        text += $"int:\t{SdlDataConverter.BytesToInteger(null, result)}\n";
                        text += $"uint:\t{SdlDataConverter.BytesToUInteger(null, result)}";
                    }
                    else
                    {
                        text += "string:\t" + Encoding.ASCII.GetString(result);
                    }

                    Details = text;
                }
                // An error message replaces any decoded details; Details stays null when there is
                // neither result nor error, as after a successful write.
                if (errorMessage != null)
                {
                    Details = errorMessage;
                }
            }

            public string Timestamp { get; }
            public string Service { get; set; }
            public string Id { get; }
            public string Parameter { get; }
            public string Result { get; }
            public string Details { get; }
        }

        /// <summary>
        /// Selects which routine-control call RoutineControl makes and the service label on its
        /// history row.
        /// </summary>
        public enum RoutineControlType
        {
            Start,
            Stop,
            RequestResults
        }
    }
}
