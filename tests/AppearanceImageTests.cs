/*
 * Checks that rendering a signature appearance draws signed-by text and image fields as expected
 * by rendering the same appearance twice: once with all its fields, and once with only the image
 * fields, onto which the expected text is then drawn by hand with GDI+. The two bitmaps must match
 * pixel for pixel, so any change in font, line spacing, wrapping or image placement in
 * FromSigAppearanceToImage shows up here. Png makes the one-colour pictures: one is passed inline
 * as base64, the other is written to the appearances folder and named by file. The test ends with
 * two checks of GetTypeDate.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class AppearanceImageTests
    {
        /// <summary>
        /// Returns the PNG bytes of a 4 by 4 bitmap filled with one colour, so any pixel inside a
        /// drawn image field should read back as exactly that colour.
        /// </summary>
        static byte[] Png(Color color)
        {
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Builds an IMAGE field whose position and border are the same 20 by 20 box at the given x
        /// and at y 60; the test gives the picture either as value (base64 here) or as imageName, a
        /// file in the appearances folder.
        /// </summary>
        static Field Picture(int x, string value, string imageName)
        {
            Field field = PolicyConversionTests.Text("LOGO", 60);
            field.Type = FieldType.IMAGE;
            field.Value = value;
            field.ImageName = imageName;
            field.Position = new PDFSnS.XML.Position { X = x, Y = 60, Width = 20, Height = 20 };
            field.BorderPosition = new BorderPosition { X = x, Y = 60, Width = 20, Height = 20 };
            return field;
        }

        [Fact]
        public void PreviewDrawsWrappedSignedByLinesAndImagesAtTheAppearanceSize()
        {
            PDFSnSPreferences prefs = PolicyConversionTests.LoadInstalled();
            PDFSnS.XML.SignatureAppearance appearance = prefs.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[0];
            // Signed-by rules: each part on its own line, common name and organisational unit
            // shown without their key, OUKeys set to "Sal", and organisation shown with its key;
            // the expected lines below ("Ann Signer", "Sales", "O=Acme") assume the signer subject
            // holds those values.
            Field rules = PolicyConversionTests.Text("SIGNEDBY", 5, new SignedBy
            {
                Separator = "NEWLINE",
                Subject_CN = new Subject_CN { ShowId = "false" },
                Subject_OU = new Subject_OU { ShowId = "false", OUKeys = new[] { "Sal" } },
                Subject_O = new Subject_O { ShowId = "true" }
            });
            rules.LabelSpecified = true;
            rules.LabelValue = "Signed by";
            // The 71-pixel border is far narrower than the 200-pixel appearance, and the expected
            // image below puts the label and each part on separate lines.
            rules.BorderPosition.Width = 71;
            // A fresh GUID name keeps the logo from clashing with any file already in the
            // appearances folder.
            string logo = Guid.NewGuid() + ".png";
            string logoPath = PDFUtils.PDFSnSAppDataPath + @"Configurations\Appearances\" + logo;
            File.WriteAllBytes(logoPath, Png(Color.Blue));
            // Red comes inline as base64 at x 150, and blue comes from the logo file at x 175.
            Field[] pictures = { Picture(150, Convert.ToBase64String(Png(Color.Red)), null), Picture(175, null, logo) };
            TestCertificates.Made signer = TestCertificates.Make(PolicyConversionTests.SignerSubject);

            PolicyConversionTests.WithPreferences(prefs, signer, () =>
            {
                // The fields are set inside WithPreferences, so rendering sees the test
                // preferences and signer; the second SIGNEDBY field at y 65 has no rules and is
                // expected to show only the common name.
                appearance.Fields = new[] { rules, PolicyConversionTests.Text("SIGNEDBY", 65), pictures[0], pictures[1] };
                var drawn = (Bitmap)PDFUtils.FromSigAppearanceToImage(appearance);
                appearance.Fields = pictures;
                // The reference holds only the pictures; the lines at y 5, 20, 35 and 50 (5 + 15 ×
                // i) and the plain name at y 65 are then drawn onto it in black Arial 8, and the
                // full rendering must match this.
                var expected = (Bitmap)PDFUtils.FromSigAppearanceToImage(appearance);
                using (Graphics g = Graphics.FromImage(expected))
                using (var font = new System.Drawing.Font("Arial", 8))
                {
                    string[] lines = { "Signed by:", "Ann Signer", "Sales", "O=Acme" };
                    for (int i = 0; i < lines.Length; i++)
                        g.DrawString(lines[i], font, Brushes.Black, new PointF(5, 5 + 15 * i));
                    g.DrawString("Ann Signer", font, Brushes.Black, new PointF(5, 65));
                }

                // Spot checks: the appearance's 200 by 100 size, black at the top-left corner,
                // pixel (160, 70) inside the red box spanning 150–170 by 60–80, and pixel (185,
                // 70) inside the blue box spanning 175–195.
                Assert.Equal(new System.Drawing.Size(200, 100), drawn.Size);
                Assert.Equal(Color.Black.ToArgb(), drawn.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(160, 70).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), drawn.GetPixel(185, 70).ToArgb());
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 100; y++)
                        Assert.True(expected.GetPixel(x, y) == drawn.GetPixel(x, y), "differs at " + x + "," + y);
            });
            File.Delete(logoPath);
            // DATE_TIME_EU puts the day before the month with a 24-hour time, and an unknown
            // format name gives null.
            Assert.Equal("04/03/2026 15:06:07", PDFUtils.GetTypeDate("DATE_TIME_EU", new DateTime(2026, 3, 4, 15, 6, 7)));
            Assert.Null(PDFUtils.GetTypeDate("NO_SUCH_FORMAT", DateTime.Now));
        }
    }
}
