using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// The board's saved calibration ("Unicard{n}.Calibration" in the calibration folder):
    /// one Item (Name, Gain, Zero, DisplayName) per calibrated component.
    /// </summary>
    [XmlRoot("Calibration")]
    public class CalibrationFile
    {
        [XmlElement("Item")]
        public List<ComponentDefinition> Items { get; set; } = new List<ComponentDefinition>();
    }
}
