/*
 * Maps the device's pressure connection type code to named states with descriptive texts, and the
 * builder is given this enum as the state set. Codes run contiguously from 0x0 to 0x3E, with 0xFF
 * as the catch-all. Several codes are variants of earlier ones that add a damping element or a
 * cooling neck.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// A plain decorator with no logic of its own; all meaning lies in the States enum.
    /// </summary>
    public class PressureConnectionParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// For every member up to State62, the number in the name equals its value, for example
        /// State16 = 0x10 = 16. State63 breaks this pattern because it is 0xFF.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Codes 0x0–0x7 are male threaded connections.
            /// </summary>
            [Description("G1/4″ EN 837")]
            State0 = 0x0,

            [Description("G1/2″ EN 837")]
            State1 = 0x1,

            [Description("1/4 NPT")]
            State2 = 0x2,

            [Description("1/2 NPT")]
            State3 = 0x3,

            [Description("G1/4″ DIN 3852")]
            State4 = 0x4,

            [Description("M20x 1.5")]
            State5 = 0x5,

            [Description("M14x 1.5 cone 60°")]
            State6 = 0x6,

            [Description("G1/2″ DIN 3852")]
            State7 = 0x7,

            /// <summary>
            /// Codes 0x8–0xC are female threads.
            /// </summary>
            [Description("G1/8″ female")]
            State8 = 0x8,

            [Description("G1/4″ female")]
            State9 = 0x9,

            [Description("G1/2″ female")]
            State10 = 0xA,

            [Description("1/4 NPT female")]
            State11 = 0xB,

            [Description("1/2 NPT female")]
            State12 = 0xC,

            /// <summary>
            /// Codes 0xD–0x10 are flush-diaphragm G1/2″ variants.
            /// </summary>
            [Description("G1/2″ flush diaphragm, protection cap closed (POM)")]
            State13 = 0xD,

            [Description("G1/2″ flush diaphragm, protection cap open (POM)")]
            State14 = 0xE,

            [Description("G1/2″ flush diaphragm, closed incl. ballast weight 300gr")]
            State15 = 0xF,

            [Description("G1/2″ flush diaphragm, with hex 27mm")]
            State16 = 0x10,

            [Description("Open")]
            State17 = 0x11,

            /// <summary>
            /// Codes 0x12–0x17 repeat codes 0x0–0x5 with an integrated damping element, each 0x12
            /// higher. For example, 0x0 G1/4″ EN 837 becomes 0x12.
            /// </summary>
            [Description("G1/4″ EN 837 with integrated damping element")]
            State18 = 0x12,

            [Description("G1/2″ EN 837 with integrated damping element")]
            State19 = 0x13,

            [Description("1/4 NPT with integrated damping element")]
            State20 = 0x14,

            [Description("1/2 NPT with integrated damping element")]
            State21 = 0x15,

            [Description("G1/4″ DIN 3852 with integrated damping element")]
            State22 = 0x16,

            [Description("M20x 150 with integrated damping element")]
            State23 = 0x17,

            /// <summary>
            /// This damping variant pairs with 0x7 rather than 0x6, so the offset here is 0x11.
            /// </summary>
            [Description("G1/2″ DIN 3852 with integrated damping element")]
            State24 = 0x18,

            /// <summary>
            /// Codes 0x19–0x1E are flush connections of different sizes and sealing types.
            /// </summary>
            [Description("G 1/2″ A flush")]
            State25 = 0x19,

            [Description("G 1/2″ A flush DIN3852")]
            State26 = 0x1A,

            [Description("G 1/2″ flush, cone")]
            State27 = 0x1B,

            [Description("G 1″ flush, O-ring at the front")]
            State28 = 0x1C,

            [Description("G 1″ flush, cone")]
            State29 = 0x1D,

            [Description("G1/2″ flush O-ring at the front")]
            State30 = 0x1E,

            /// <summary>
            /// Codes 0x1F–0x23 are hygienic and clamp connections.
            /// </summary>
            [Description("DN38 Hygienic Connection")]
            State31 = 0x1F,

            [Description("DN38 ISO 2852 / TriClamp 1 1/2″ / DIN 32676 Clamp")]
            State32 = 0x20,

            [Description("DN51 ISO 2852 / DIN 32676 Clamp")]
            State33 = 0x21,

            [Description("DN76 Hygienic Connection")]
            State34 = 0x22,

            [Description("GEA Tuchenhagen Varivent® Typ N")]
            State35 = 0x23,

            /// <summary>
            /// A cooling-neck variant of 0x1A. Later cooling-neck codes likewise pair with earlier
            /// ones, for example 0x28 with 0x20, 0x29 with 0x21 and 0x2B with 0x2A.
            /// </summary>
            [Description("G 1/2″ A flush DIN3852 with cooling neck")]
            State36 = 0x24,

            [Description("G 1″ flush, O-ring at the front with cooling neck")]
            State37 = 0x25,

            [Description("G 1″ flush, cone with cooling neck")]
            State38 = 0x26,

            [Description("G 1″ flush, O-ring at the front with cooling neck")]
            State39 = 0x27,

            [Description("DN38 ISO2852 / TriClamp 1 1/2″ / DIN32676 Clamp with cooling neck")]
            State40 = 0x28,

            [Description("DN51 ISO 2852/DIN 32676 Clamp with cooling neck")]
            State41 = 0x29,

            [Description("TriClamp 3/4″")]
            State42 = 0x2A,

            [Description("TriClamp 3/4″ with cooling neck")]
            State43 = 0x2B,

            [Description("DN21.3 ISO 2852 / DN20 DIN 32676")]
            State44 = 0x2C,

            [Description("DN21.3 ISO 2852 / DN20 DIN 32676 with cooling neck")]
            State45 = 0x2D,

            [Description("G 1⁄2” male EN 837-1 for assembly with pressure seal")]
            State46 = 0x2E,
	    
            [Description("G 1⁄2” Hygienic")]
            State47 = 0x2F,
	    
            [Description("DN25 DIN11864-3 BKS-A")]
            State48 = 0x30,
	    
            /// <summary>
            /// The cooling-neck counterpart of 0x30.
            /// </summary>
            [Description("DN25 DIN11864-3 BKS-A with cooling neck")]
            State49 = 0x31,
	    
            [Description("DN25 ISO 2852 / TriClamp 1 1/2″")]
            State50 = 0x32,

            [Description("GEA Tuchenhagen Varivent® Typ F")]
            State51 = 0x33,

            [Description("G1/2″ DIN 3852 open connection (10 mm)")]
            State52 = 0x34,

            [Description("Neumo BioConnect® Form V, DN 48.3")]
            State53 = 0x35,

            [Description("1/2″ NPT Flush")]
            State54 = 0x36,

            /// <summary>
            /// The cooling-neck counterpart of 0x32.
            /// </summary>
            [Description("DN25 ISO 2852 / TriClamp 1 1/2″ with cooling neck")]
            State55 = 0x37,

            /// <summary>
            /// The cooling-neck counterpart of 0x1E.
            /// </summary>
            [Description("G1/2″ flush O-ring at the front with cooling neck")]
            State56 = 0x38,

            [Description("Anderson-Negele Type SL Long")]
            State57 = 0x39,

            [Description("BHC 3A DN 38 with cooling neck")]
            State58 = 0x3A,

            [Description("BHC 3 A DN 76 with cooling neck")]
            State59 = 0x3B,

            [Description("M16 x 1,5")]
            State60 = 0x3C,

            [Description("M20 x 1,5 DIN 3852-A")]
            State61 = 0x3D,

            [Description("Welding connection")]
            State62 = 0x3E,

            /// <summary>
            /// 0xFF marks any connection that is not listed, outside the contiguous 0x0–0x3E block.
            /// </summary>
            [Description("Other")]
            State63 = 0xFF,
        }

        public PressureConnectionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Registers the connection codes under the pressure connection variable ID, with the title
        /// "Connection type".
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureConnectionParameter>()
                        .WithVariableId("Pressure connection")
                        .WithTitle("Connection type")
                        .WithStates<PressureConnectionParameter.States>();
        }
    }
}
