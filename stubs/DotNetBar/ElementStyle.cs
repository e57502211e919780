// Stand-in for DevComponents.DotNetBar.ElementStyle (a DotNetBar control's background style):
// holds the values set on it.
namespace DevComponents.DotNetBar
{
    public class ElementStyle
    {
        public string Class { get; set; }

        public eCornerType CornerType { get; set; }
    }
}
