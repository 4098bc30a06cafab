/*
 * Defines a Flex sensor variant that keeps a CPX protocol object and accepts only product ids that
 * begin with "CPX".
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;

namespace Ralrarex.Common.Flex.Devices.Cpx
{
    public class CpxSensor : FlexSensor
    {
        public CpxSensor(ICpxProtocol applicationLayer, FlexDescription flexDescription, DeviceInfo deviceInfo, List<ISensorVariable> sensorVariables, Func<Task> doPowerCycle, INotifyingVariableChangeObserver variableChangeObserver)
            : base(flexDescription, deviceInfo, sensorVariables, doPowerCycle, variableChangeObserver)
        {
            ApplicationLayer = applicationLayer;
        }

        /// <summary>
        /// Set once from the constructor argument and never handed to the base class.
        /// </summary>
        public ICpxProtocol ApplicationLayer { get; }

        protected override void ValidateProductId(ISensorVariable productIdVariable)
        {
            string? productId = (productIdVariable as IStringSensorVariable)?.Value;
            string hintMessage = string.Format(ProductIdErrorMessage, productId, this.Id, this.Name);
            // A variable that is not a string variable, or whose value is null, is rejected the
            // same way as a wrong prefix: a warning is logged, then an ArgumentException is
            // thrown.
            if (productId is null || !productId.StartsWith("CPX"))
            {
                this._logger.Warning(hintMessage);
                throw new ArgumentException(hintMessage);
            }
        }
    }
}
