/*
 * Covers two helpers. EncryptUtils must turn text with non-ASCII characters into bytes unlike its
 * UTF-8 form and back again, with empty input giving null both ways. ContextMenuSettings must
 * report an operation only when its bit is set in the combined int.
 */
using PDFSnS.EnumeratedLists;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class SecretsAndMenuTests
    {
        [Fact]
        public void EncryptThenDecryptGivesTheTextBack()
        {
            byte[] cipher = EncryptUtils.Encrypt("proxy päss 123");
            Assert.NotEqual(System.Text.Encoding.UTF8.GetBytes("proxy päss 123"), cipher);
            Assert.Equal("proxy päss 123", EncryptUtils.Decrypt(cipher));
            Assert.Null(EncryptUtils.Encrypt(""));
            Assert.Null(EncryptUtils.Decrypt(new byte[0]));
        }

        [Fact]
        public void ContextMenuOperationFlagsAreTestedBitByBit()
        {
            var settings = new ContextMenuSettings();
            // Two flags are OR-ed and cast to int, the form the Has methods take; the three unset
            // operations must test false.
            int ops = (int)(MenuOperations.SignPDF | MenuOperations.EmailPDF);
            Assert.True(settings.HasSignPDFOperation(ops));
            Assert.True(settings.HasEmailPDFOperation(ops));
            Assert.False(settings.HasCreatePDFOperation(ops));
            Assert.False(settings.HasSealPDFOperation(ops));
            Assert.False(settings.HasOpenPDFOperation(ops));
        }
    }
}
