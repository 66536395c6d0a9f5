/*
 * Code-behind that only loads the XAML-defined calibration view.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.TwoWayValveCalibration
{

    public partial class TwoWayValveCalibrationView : UserControl
    {
        public TwoWayValveCalibrationView()
        {
            InitializeComponent();
        }

    }
}
