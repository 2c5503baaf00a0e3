using PelvaLor.Classes;
using Xunit;

namespace Tests.PelvaLor
{
    /// <summary>
    /// The expected keys were worked out by hand from the algorithm.
    /// </summary>
    public class EditionGeneratorTests
    {
        private readonly EditionGenerator _generator = new EditionGenerator();

        [Fact]
        public void ProfessionalKeyIndexesTheAlphabetByDigitPairSums()
        {
            // 1+2, 3+4, 5+6, 7+8 = 3, 7, 11, 15 in "P3V7BCJ8RT62DHK0Y1S".
            Assert.Equal("7820", _generator.GenerateProfKey("12345678"));
        }

        [Fact]
        public void UltimateStandardKeyStandardizesEachCharacter()
        {
            // 93 is brought down to 85 ('U'); 58 is illegal and becomes 66 ('B').
            Assert.Equal("U3BF", _generator.GenerateUltimateStdKey("12345678"));
        }

        [Fact]
        public void UltimateEnterpriseKeyJumblesTheCodeFirst()
        {
            // "12345678" is jumbled to "48135276".
            Assert.Equal("667U", _generator.GenerateUltimateEntKey("12345678"));
            Assert.Equal(_generator.GenerateUltimateStdKey("48135276"), _generator.GenerateUltimateEntKey("12345678"));
        }

        [Fact]
        public void OverrideKeyMixesTheSerialIntoTheReferenceNumber()
        {
            // "481AB3512276": digit sums of the pairs' codes 18, 24, 18, 21, 10, 19.
            Assert.Equal("OROHNP", _generator.GenerateOverrideKey("1234-5678-9012", "AB12"));
            Assert.Equal("OROHNP", _generator.GenerateOverrideKey("1234 5678 9012", "AB12"));
        }

        [Theory]
        [InlineData("1234-5678-901", "AB12")]
        [InlineData("1234-5678-90123", "AB12")]
        [InlineData("1234-5678-9012", "A")]
        public void OverrideKeyIsEmptyForAWrongReferenceOrShortSerial(string refNum, string serial)
        {
            Assert.Equal("", _generator.GenerateOverrideKey(refNum, serial));
        }
    }
}
