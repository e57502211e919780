// Stand-in for DevComponents.DotNetBar.MessageBoxEx (DotNetBar's message box); the program only
// names it in an alias, so it has no members.
namespace DevComponents.DotNetBar
{
    public class MessageBoxEx
    {
    }
}
