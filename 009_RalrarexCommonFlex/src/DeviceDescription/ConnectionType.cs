namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// The connection types of the measuring devices
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// M12 connector, 4 pin, female
        /// </summary>
        M12 = 0,
        /// <summary>
        ///  cable with wire ends: brown-, Blue  
        /// </summary>
        CableBrownBlue = 1,
        /// <summary>
        ///  cable with wire ends: red+, black-
        /// </summary>
        CableRedBlack = 2,
        /// <summary>
        ///  cable with wire ends: red+, blue-
        /// </summary>
        CableRedBlue = 3,
        /// <summary>
        /// 2x ½” connecting head to be wired individually recommended combination:COM1+COM2  
        /// </summary>
        ConHead12 = 4,
        /// <summary>
        /// ½” connecting head to be wired COM1+COM2 
        /// </summary>
        ConHeadCom1Com2 = 5,
        /// <summary>
        /// Connecting head DIN43650 to be wired POS,NEG (4-20mA-standard-connect)
        /// </summary>
        DIN43650 = 6,
        /// <summary>
        /// ½” connecting head to be wired POS+NEG
        /// </summary>
        ConHeadPositiveNegative = 7
    }
}
