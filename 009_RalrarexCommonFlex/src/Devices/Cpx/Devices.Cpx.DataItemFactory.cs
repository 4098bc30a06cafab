/*
 * Builds data items for CPX devices from device-description variables. Record variables become
 * composite items whose children are built from the sub-variables, and plain CPX variables become
 * generic items. Each item carries the general metadata plus its CPX command id, which the CPX
 * accessor and sensor-variable factory later use to address and parse device responses. Commands
 * are not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.Cpx;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.Cpx
{
    public class DataItemFactory : DataItemFactoryBase
    {
        public override IDataItem CreateDataItem(IFlexVariable variable, FlexDeviceDescription deviceDescription)
        {
            // The record case is tested first, so a variable that matches both interfaces is built
            // as a record.
            switch (variable)
            {
                case ICpxRecordVariable record:
                    return CreateDataItemForRecord(record);
                case ICpxVariable cpxVariable:
                    return CreateDataItemForVariable(cpxVariable);
                default:
                    throw new ArgumentException("Variable should be of type CpxVariable");
            }
        }

        public override IDataItem CreateCommandItem(IFlexCommand command)
        {
            throw new NotSupportedException("Commands are not supported for cpx devices.");
        }

        private IDataItem CreateDataItemForVariable(IFlexVariable flexVariable)
        {
            if (flexVariable is not ICpxVariable cpxVariable)
            {
                throw new Exception("Only cpx variables are supported in fdd file!");
            }

            var metaDataList = GetGeneralMetaData(flexVariable);
            metaDataList.Add(new CpxCommandIdMetaData(cpxVariable.CommandId));
            // Only UInteger variables with a bit length get a string length. With 8 bits the
            // length is 1, and that switches the CPX sensor-variable factory to single-byte reads
            // and writes.
            if (cpxVariable.Type == DataType.UInteger)
            {
                if (cpxVariable.BitLength.HasValue)
                {
                    // Length with bit is for strings — divide with a byte to get string length
                    metaDataList.Add(new StringLengthMetaData(cpxVariable.BitLength.Value / 8));
                }
            }

            var variableDataItem = new GenericDataItem(metaDataList);

            return variableDataItem;
        }

        private ICompositeDataItem CreateDataItemForRecord(ICpxRecordVariable flexRecordVariable)
        {
            var recordMetaDataList = GetGeneralMetaData(flexRecordVariable);
            // Each child gets ParentItem set to this record. The CPX accessor uses that link to
            // read children through the record's command id.
            recordMetaDataList.Add(new SubIndexAccessSupportedMetaData(false));
            recordMetaDataList.Add(new CpxCommandIdMetaData(flexRecordVariable.CommandId));

            var recordDataItem = new GenericCompositeDataItem(recordMetaDataList);
            var variableDataItems = new List<IDataItem>();

            if (flexRecordVariable.SubVariables.Any())
            {
                foreach (var subVariable in flexRecordVariable.SubVariables)
                {
                    // Each sub-variable goes through the plain-variable path, which throws if it
                    // is not an ICpxVariable.
                    var variableDataItem = CreateDataItemForVariable(subVariable);
                    variableDataItem.ParentItem = recordDataItem;
                    variableDataItems.Add(variableDataItem);
                }
            }

            // SetChildren is called even when there are no sub-variables, so a record without
            // sub-variables ends up with an empty child list.
            recordDataItem.SetChildren(variableDataItems);

            return recordDataItem;
        }

        private VariableAddressInfoMetaData GetVariableAddressInfo(object index)
        {
            var sequenceAddress = new List<object> { index };
            var addressesPath = new List<object[]> { sequenceAddress.ToArray() };
            return new VariableAddressInfoMetaData(new VariableAddressInfo(FlexProtocolType.Cpx, addressesPath));
        }
    }
}
