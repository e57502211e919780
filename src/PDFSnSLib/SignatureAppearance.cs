/*
 * Describes the look of a visible signature: a float box holding an ordered list of objects, each
 * with its own integer rectangle and optional border. Text objects add text, colour, font and an
 * optional label. Their subclasses mark which signature value a text stands for: signer, contact
 * info, reason, location or date. ImageObject carries a picture, and none of these classes draws
 * anything.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PDFSnSLib
{
    /// <summary>
    /// A signature's look: objects drawn in list order inside Bounds.
    /// </summary>
    public class SignatureAppearance
    {
        public SignatureAppearance(RectangleF bounds, List<SignatureAppearanceObject> objects)
        {
            Bounds = bounds;
            // The list is kept by reference; the setter is private, but items can still be added
            // or removed through Objects.
            Objects = objects;
        }

        public RectangleF Bounds { get; private set; }

        public Color BorderColor { get; set; }

        public List<SignatureAppearanceObject> Objects { get; private set; }
    }

    public abstract class SignatureAppearanceObject
    {
        /// <summary>
        /// Protected, so objects are made only through the subclasses.
        /// </summary>
        protected SignatureAppearanceObject(Rectangle bounds)
        {
            Bounds = bounds;
        }

        /// <summary>
        /// Bounds and BorderRect are integer Rectangles, unlike the appearance's RectangleF Bounds.
        /// </summary>
        public Rectangle Bounds { get; set; }

        public Rectangle BorderRect { get; set; }

        public bool Border { get; set; }

        public Color BoderColor { get; set; }
    }

    public class TextObject : SignatureAppearanceObject
    {
        public TextObject(Rectangle bounds, string text)
            : base(bounds)
        {
            Text = text;
        }

        public string Text { get; set; }

        public Color Color { get; set; }

        public Font Font { get; set; }

        public bool ShowLabels { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// True when Text was built from the signer certificate by the signed-by (OU) rules.
        /// </summary>
        public bool SignedByOURuleActive { get; set; }
    }

    public class SignedByTextObject : TextObject
    {
        public SignedByTextObject(Rectangle bounds, string text, PDFSnS.XML.Signby signbyType)
            : base(bounds, text)
        {
            SignbyType = signbyType;
        }

        public PDFSnS.XML.Signby SignbyType { get; private set; }
    }

    /// <summary>
    /// This and the next two subclasses add no members; only their type tells what the text holds.
    /// </summary>
    public class ContactInfoTextObject : TextObject
    {
        public ContactInfoTextObject(Rectangle bounds, string text)
            : base(bounds, text)
        {
        }
    }

    public class SigningReasonTextObject : TextObject
    {
        public SigningReasonTextObject(Rectangle bounds, string text)
            : base(bounds, text)
        {
        }
    }

    public class SigningLocationTextObject : TextObject
    {
        public SigningLocationTextObject(Rectangle bounds, string text)
            : base(bounds, text)
        {
        }
    }

    /// <summary>
    /// The signing time, written in Format when the document is signed.
    /// </summary>
    public class SigningDateTextObject : TextObject
    {
        public enum DateFormat
        {
            DateTimeZoneEU,
            DateTimeZoneUS,
            FullDayDateTimeZone,
            DateTimeEU,
            DateTimeUS,
            DateEU,
            DateUS,
            RegionalSettingsLong,
            RegionalSettingsShort,
            DateTimeYYYYMMDD
        }

        /// <summary>
        /// The base gets a null text, so Text stays null until something sets it.
        /// </summary>
        public SigningDateTextObject(Rectangle bounds, DateFormat format)
            : base(bounds, null)
        {
            Format = format;
        }

        public DateFormat Format { get; private set; }
    }

    public class ImageObject : SignatureAppearanceObject
    {
        public ImageObject(Rectangle bounds, Image image)
            : base(bounds)
        {
            // The image is held as given, neither copied nor disposed by this class.
            Image = image;
        }

        public Image Image { get; private set; }
    }
}
