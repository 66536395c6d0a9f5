using Ralsavel.Infrastructure.Views.Base;
using System.Windows.Controls;
using WDataGrid = Telerik.Windows.Controls.GridViewDataColumn;

namespace Ralsavel.Modules.Diagnostics
{
    public partial class PositionDiagnosticsView
    {
        #region Construction

        /// <summary>
        /// Code-behind only loads the XAML. Behaviour sits in the bound view model.
        /// </summary>
        public PositionDiagnosticsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
