// Stand-in for DevComponents.DotNetBar.LabelX (commercial WinForms label): a Label.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class LabelX : Label
    {
        public eBorderSide BorderSide { get; set; }

        public bool WordWrap { get; set; }
    }
}
