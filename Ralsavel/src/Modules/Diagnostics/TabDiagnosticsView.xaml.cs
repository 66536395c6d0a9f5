
/*
 * Code-behind whose constructor only calls InitializeComponent to build the tabbed diagnostics
 * view.
 */
namespace Ralsavel.Modules.Diagnostics
{
    public partial class TabDiagnosticsView
    {
        #region Construction

        public TabDiagnosticsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
