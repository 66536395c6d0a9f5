
/*
 * Code-behind whose constructor only calls InitializeComponent to build the position diagnostics
 * view.
 */
namespace Ralsavel.Modules.Diagnostics
{
    public partial class PositionDiagnosticsView
    {
        #region Construction

        public PositionDiagnosticsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
