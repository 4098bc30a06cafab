/*
 * Checks CatalogInfo's name parsing. "catalog_" followed by eight digits and ".zip" passes and
 * yields the digits as the version; seven digits, a letter among the digits, or another name fails
 * the pattern check and yields 0.
 */
using Ralrarex.Backend.Contracts;
using Xunit;

namespace Ralrarex.Tests.Backend
{
    public class CatalogInfoTests
    {
        [Fact]
        public void FittingNameGivesItsVersion()
        {
            Assert.True(CatalogInfo.CheckFileNamePattern("catalog_20123456.zip"));
            Assert.Equal(20123456, CatalogInfo.ExtractVersionFromFileName("catalog_20123456.zip"));
        }

        [Theory]
        [InlineData("catalog_2012345.zip")]
        [InlineData("catalog_1912345x.zip")]
        [InlineData("cat.zip")]
        public void NameThatDoesNotFitIsRefusedAndGivesZero(string name)
        {
            Assert.False(CatalogInfo.CheckFileNamePattern(name));
            Assert.Equal(0, CatalogInfo.ExtractVersionFromFileName(name));
        }
    }
}
