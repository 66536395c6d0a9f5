using System.IO;
using System.Xml.Serialization;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Lib
{
    /// <summary>
    /// The map read from the board definition file "Unicard{boardNumber}.xml" in the
    /// calibration folder (see BoardDefinition).
    /// </summary>
    internal sealed class BoardMap : MapBase
    {
        private readonly byte _BoardNumber;

        public BoardMap(string calibrationPath, byte boardNumber)
            : base(calibrationPath)
        {
            _BoardNumber = boardNumber;
        }

        /// <summary>
        /// Reads the file; throws when it is missing or not a board definition.
        /// </summary>
        public override BoardDefinition GetBoardDefinition()
        {
            var path = Path.Combine(CalibrationPath ?? string.Empty, $"Unicard{_BoardNumber}.xml");
            using (var stream = File.OpenRead(path))
                return (BoardDefinition)new XmlSerializer(typeof(BoardDefinition)).Deserialize(stream);
        }
    }
}
