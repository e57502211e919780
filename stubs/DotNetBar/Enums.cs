// Stand-in for the enums of DevComponents.DotNetBar (commercial WinForms controls): only the
// values the program names.
namespace DevComponents.DotNetBar
{
    public enum eBorderSide
    {
        None
    }

    public enum eProgressBarItemColor
    {
        Paused,
        Error
    }

    public enum eCornerType
    {
        Square
    }

    public enum eDotNetBarStyle
    {
        Office2010
    }
}
