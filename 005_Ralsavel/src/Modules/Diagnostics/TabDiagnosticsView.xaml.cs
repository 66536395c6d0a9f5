using Ralsavel.Infrastructure.Views.Base;
using System.Windows.Controls;
using WDataGrid = Telerik.Windows.Controls.GridViewDataColumn;

namespace Ralsavel.Modules.Diagnostics
{
    public partial class TabDiagnosticsView
    {
        #region Construction

        /// <summary>
        /// Code-behind only loads the XAML. Content comes from bindings.
        /// </summary>
        public TabDiagnosticsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
