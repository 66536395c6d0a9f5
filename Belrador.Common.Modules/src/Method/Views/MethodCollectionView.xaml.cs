/*
 * Code-behind for the method collection view; its constructor only loads the content defined in
 * XAML.
 */
using System.Windows.Controls;

namespace Belrador.Common.Modules.Method.Views
{
    /// <summary>
    /// Interaction logic for MethodCollectionView.xaml
    /// </summary>
    public partial class MethodCollectionView : UserControl
    {
        public MethodCollectionView()
        {
            InitializeComponent();
        }
    }
}
