// Stand-in for DevComponents.DotNetBar.Controls.ProgressBarX (DotNetBar progress bar): a
// ProgressBar whose value stays within its range, as the trial dialog sets a used count that may
// pass the limit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ProgressBarX : ProgressBar
    {
        private readonly ElementStyle _backgroundStyle = new ElementStyle();

        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        public Color ChunkColor { get; set; }

        public Color ChunkColor2 { get; set; }

        public eProgressBarItemColor ColorTable { get; set; }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }
}
