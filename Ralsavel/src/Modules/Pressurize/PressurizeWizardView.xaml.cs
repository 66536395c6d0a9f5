namespace Ralsavel.Modules.Pressurize {
    using System.Windows.Controls;

    public partial class PressurizeWizardView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML, which holds an empty grid.
        /// </summary>
        public PressurizeWizardView()
        {
            InitializeComponent();
        }
    }
}
