namespace Belrador.SL2.Models
{
    /// <summary>
    /// The comport of one board link, e.g. "Unicard7" on board 7, COM3.
    /// </summary>
    public class ComportItem
    {
        public ComportItem(string name, byte boardNumber, byte comport)
        {
            Name = name;
            BoardNumber = boardNumber;
            Comport = comport;
        }

        public string Name { get; }

        public byte BoardNumber { get; }

        public byte Comport { get; }
    }
}
