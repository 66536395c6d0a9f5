/*
 * A user control with no logic of its own; construction only loads its markup content.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Calibration
{
    public partial class SPRCalibrationView : UserControl
    {
        public SPRCalibrationView()
        {
            InitializeComponent();
        }
    }
}
