using Belrador.Ftdi;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// The saved part of one OverrideItem, as the override file holds it (XmlSerializer needs a
    /// public type with public setters).
    /// </summary>
    public class OverrideFileItem
    {
        public string Key { get; set; }

        public FtdiChannel? Channel { get; set; }

        public bool IsOverrideEnabled { get; set; }

        public byte Comport { get; set; }
    }
}
