// Stand-in for Telerik.Windows.Controls.GridViewDataColumn (Telerik is not served by the package registry).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A column that shows the value DataMemberBinding reads from each row as text, and edits it in
    /// a text box.
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        private BindingBase _DataMemberBinding;

        public BindingBase DataMemberBinding
        {
            get => _DataMemberBinding;
            set
            {
                _DataMemberBinding = value;
                ClipboardContentBinding = value;
            }
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var element = new TextBlock();
            if (DataMemberBinding != null)
                element.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return element;
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var element = new TextBox();
            if (DataMemberBinding != null)
                element.SetBinding(TextBox.TextProperty, DataMemberBinding);
            return element;
        }

        /// <summary>
        /// Writes the edited text back to the row when the grid commits the edit.
        /// </summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            (editingElement as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            return true;
        }
    }
}
