
/*
 * Code-behind whose constructor only calls InitializeComponent to build the view from its markup.
 */
namespace Ralsavel.Modules.Backflush
{
    public partial class BackflushView
    {
        #region Construction

        public BackflushView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
