using System.Windows.Controls;

namespace Ralsavel.Modules.Pressurize
{
    /// <summary>
    /// Interaction logic for TabPressurizeView.xaml
    /// </summary>
    public partial class TabPressurizeView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Default constructor for TabPressurizeView
        /// </summary>
        public TabPressurizeView()
        {
            // Only loads the XAML layout; this view has no code-behind logic.
            InitializeComponent();
        }

        #endregion Constructors
   }
}
