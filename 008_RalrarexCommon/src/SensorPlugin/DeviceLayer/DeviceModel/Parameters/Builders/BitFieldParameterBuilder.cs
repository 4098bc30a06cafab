/*
 * Collects one text description per bit index and hands that list to a new bit-field parameter
 * when the base parameter is created. Descriptions are added before building because the list is
 * passed to the constructor at creation.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public class BitFieldParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>, IBitFieldParameterBuilder
        where TBuilderOf : IBitFieldParameter
    {
        #region Members

        private readonly List<BitDescription> _bitDescriptions = new List<BitDescription>();

        #endregion
        #region Methods

        public void AddOrReplaceBitDescription(int bitIndex, string description)
        {
            // At most one entry per bit index is kept. Any existing entry for the index is removed
            // and the new one appended, so re-adding bit 3 replaces its text and moves it to the
            // end of the list.
            BitDescription bitDefinition = _bitDescriptions.FirstOrDefault(bitDefinition => bitDefinition.BitIndex == bitIndex);
            if (bitDefinition != null)
            {
                _bitDescriptions.Remove(bitDefinition);
            }

            _bitDescriptions.Add(new BitDescription(bitIndex, description));
        }

        protected override IDeviceParameter CreateBaseParameter()
        {
            // Uses the same interval rule as the array builder: zero or below omits the interval,
            // and a positive value is passed on.
            return UpdateIntervalMs <= 0
                ? new BitFieldParameter(Id, SubIndex, _bitDescriptions)
                : new BitFieldParameter(Id, SubIndex, _bitDescriptions, UpdateIntervalMs);
        }

        #endregion
    }
}
