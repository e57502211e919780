// Stand-in for DevComponents.DotNetBar.ButtonX (commercial WinForms button): a Button, whose
// tooltip is shown with a ToolTip.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public string Tooltip
        {
            get { return _toolTip.GetToolTip(this); }
            set { _toolTip.SetToolTip(this, value); }
        }

        public Size ImageFixedSize { get; set; }

        public eDotNetBarStyle Style { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
