using System.ComponentModel;
using System.Xml.Serialization;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// One component of the board definition file, also one item of the calibration file
    /// (Name, Gain, Zero, DisplayName). Attributes left at their default are not written.
    /// </summary>
    public class ComponentDefinition
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The 1-based channel of the component's kind on the board.
        /// </summary>
        [XmlAttribute, DefaultValue((byte)0)]
        public byte Channel { get; set; }

        /// <summary>
        /// The user-facing name; the component name when missing.
        /// </summary>
        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute, DefaultValue(1d)]
        public double Gain { get; set; } = 1;

        [XmlAttribute, DefaultValue(0d)]
        public double Zero { get; set; }

        /// <summary>
        /// Temperature zones only: the reading (degC) above which the zone trips.
        /// </summary>
        [XmlAttribute, DefaultValue(450d)]
        public double SafetyLimit { get; set; } = 450;
    }
}
