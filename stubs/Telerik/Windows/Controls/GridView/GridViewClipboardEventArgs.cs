// Stand-in for Telerik.Windows.Controls.GridView.GridViewClipboardEventArgs (Telerik is not served by the package registry).
using System.ComponentModel;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Arguments of RadGridView's Copying and Pasting events; setting Cancel stops the copy or paste.
    /// </summary>
    public class GridViewClipboardEventArgs : CancelEventArgs
    {
    }
}
