/*
 * Code-behind that builds the calibration view's XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.UnicardCalibration
{
    public partial class UnicardCalibrationView : UserControl
    {
        public UnicardCalibrationView()
        {
            InitializeComponent();
        }
    }
}
