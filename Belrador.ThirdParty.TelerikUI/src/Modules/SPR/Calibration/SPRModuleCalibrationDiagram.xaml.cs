/*
 * A user control without code-behind logic; its constructor only builds the content its markup
 * defines.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Calibration
{
    public partial class SPRModuleCalibrationDiagram : UserControl
    {
        public SPRModuleCalibrationDiagram()
        {
            InitializeComponent();
        }
    }
}
