using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// The board definition file ("Unicard{n}.xml" in the calibration folder), read with
    /// XmlSerializer: a Board element holding one element per component, e.g.
    /// &lt;TemperatureZone Name="Sample" Channel="3" SafetyLimit="400" /&gt;. The element name
    /// gives the kind, Name the component name, Channel the 1-based board channel.
    /// </summary>
    [XmlRoot("Board")]
    public class BoardDefinition
    {
        [XmlElement("TemperatureZone")]
        public List<ComponentDefinition> TemperatureZones { get; set; } = new List<ComponentDefinition>();

        [XmlElement("Solenoid")]
        public List<ComponentDefinition> Solenoids { get; set; } = new List<ComponentDefinition>();

        [XmlElement("TwoPosValve")]
        public List<ComponentDefinition> TwoPosValves { get; set; } = new List<ComponentDefinition>();

        [XmlElement("LED")]
        public List<ComponentDefinition> LEDs { get; set; } = new List<ComponentDefinition>();

        [XmlElement("GCOut")]
        public List<ComponentDefinition> GCOuts { get; set; } = new List<ComponentDefinition>();

        [XmlElement("GCIn")]
        public List<ComponentDefinition> GCIns { get; set; } = new List<ComponentDefinition>();

        [XmlElement("MPOSBit")]
        public List<ComponentDefinition> MPOSBits { get; set; } = new List<ComponentDefinition>();

        [XmlElement("AnalogIn")]
        public List<ComponentDefinition> AnalogIns { get; set; } = new List<ComponentDefinition>();

        [XmlElement("PressureSensor")]
        public List<ComponentDefinition> PressureSensors { get; set; } = new List<ComponentDefinition>();

        [XmlElement("VoltageSensor")]
        public List<ComponentDefinition> VoltageSensors { get; set; } = new List<ComponentDefinition>();

        [XmlElement("AnalogOut")]
        public List<ComponentDefinition> AnalogOuts { get; set; } = new List<ComponentDefinition>();

        [XmlElement("MultiPositionValve")]
        public List<ComponentDefinition> MultiPositionValves { get; set; } = new List<ComponentDefinition>();
    }
}
