/*
 * Device model for the PP20x variant that the factory selects for device ID 50011. It adds no
 * parameters or signals of its own beyond the base class and only reports IODD version 1.0.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    [UsedImplicitly]
    public sealed class PP20xDeviceModel50011 : PP20xDeviceModelBase
    {
        #region  Construction and Destruction 

        public PP20xDeviceModel50011(IIoLinkSensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer parameterBuilderFactory)
            : base(sensor, variableSyncManager, deviceCommandFactory, parameterBuilderFactory)
        {
        }

        #endregion

        #region  public members 


		/// <summary>
		/// Reports the same 1.0 IODD version as PP20xDeviceModel50013.
		/// </summary>
		public override int IoddMajorVersion
        {
            get
            {
                return 1;
            }
        }

        public override int IoddMinorVersion
        {
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
