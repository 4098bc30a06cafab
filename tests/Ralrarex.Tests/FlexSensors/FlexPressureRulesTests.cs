using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;
using Xunit;

namespace Ralrarex.Tests.FlexSensors
{
    /// <summary>
    /// The Flex pressure plugin's own rules: the PFMH pressure scale (counts 10000 to 50000 over the
    /// cell's span), the packed ASCII its strings are written in, and its commands.
    /// </summary>
    public class FlexPressureRulesTests
    {
        [Fact]
        public void The_pressure_scale_maps_counts_over_the_cells_span_and_back_and_an_offset_leaves_out_the_lower_limit()
        {
            Assert.Equal(5, PScaleHandler.PScaleToUnit(30000, 10, 0, Unit.Bar), 6);
            Assert.Equal(-1000, PScaleHandler.PScaleToUnit(10000, 10, -1, Unit.Millibar), 6);
            Assert.Equal(30000, PScaleHandler.UnitToPScale(72.5188720, 10, 0, Unit.Psi), 3);
            Assert.Equal(2.75, PScaleHandler.PScaleToUnit(20000, 10, -1, Unit.Bar, isOffsetParameter: true), 6);
            Assert.Equal(0, UnitFactors.GetConversionFactor(Unit.t_m2));
        }

        [Fact]
        public void Kgf_per_square_metre_inches_of_mercury_and_inches_of_water_take_their_own_factors_to_bar()
        {
            Assert.Equal(10197.1621, UnitFactors.GetConversionFactor(Unit.kgf_m2), 3);
            Assert.Equal(29.53, UnitFactors.GetConversionFactor(Unit.MercuryInHg), 3);
            Assert.Equal(401.463079, UnitFactors.GetConversionFactor(Unit.InchOfWater), 3);
        }

        [Fact]
        public void Metres_and_feet_of_water_which_the_pfmh_and_pbmx_units_name_have_a_factor_to_bar()
        {
            Assert.Equal(20.3944, PScaleHandler.PScaleToUnit(50000, 2, 0, Unit.MeterOfWater), 3);
            Assert.Equal(33.455257, UnitFactors.GetConversionFactor(Unit.FeetOfWater), 3);
        }

        [Fact]
        public void Packed_ascii_is_upper_case_space_to_underscore_and_pads_with_nul_beyond_the_usable_characters()
        {
            Assert.Equal("TAG_1 A ", PackedAsciiHelper.ToPackedAscii("tag_1{a}", 8));
            Assert.Equal("AB\0 \0\0\0\0", PackedAsciiHelper.ToPackedAscii("ab", 8, 4));
            Assert.Equal(string.Empty, PackedAsciiHelper.ToPackedAscii(null, 8));
        }

        [Fact]
        public void Packed_ascii_truncates_a_text_as_long_as_or_longer_than_its_maximum_length()
        {
            Assert.Equal("ABCD\0\0\0\0", PackedAsciiHelper.ToPackedAscii("abcdefgh", 8, 4));
            Assert.Equal("ABCD\0\0\0\0", PackedAsciiHelper.ToPackedAscii("abcdefghij", 8, 4));
        }

        /// <summary>
        /// Auto zero (PFMH, and PBSN's, which PBMX takes too) is no reset command: whatever collects
        /// a model's reset commands does not take it for the factory reset.
        /// </summary>
        [Fact]
        public void Auto_zero_is_no_reset_command()
        {
            Assert.IsNotAssignableFrom<IBasicResetCommand>(Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands.AutoZeroCommand.GetBuilder().Build(null));
            Assert.IsNotAssignableFrom<IBasicResetCommand>(Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands.AutoZeroCommand.GetBuilder().Build(null));
        }
    }
}
