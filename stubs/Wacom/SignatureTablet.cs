// Stand-in for the signature tablet: the USB pen pad a signer writes a handwritten signature on,
// which PDFSnSBizRules.STUTablet.WacomFrom captures. No tablet can be attached here, so it
// reports none and never sends a pen stroke.
using System.Drawing;

namespace SignatureTabletDevice
{
    /// <summary>
    /// A pen stroke from one point to the next; coordinates run from 0 to 1 across the pad.
    /// </summary>
    public delegate void StrokeEventHandler(PointF from, PointF to);

    public class SignatureTablet
    {
#pragma warning disable 0067
        public event StrokeEventHandler Stroke;
#pragma warning restore 0067

        /// <summary>
        /// Whether a tablet is attached.
        /// </summary>
        public bool IsAttached()
        {
            return false;
        }
    }
}
