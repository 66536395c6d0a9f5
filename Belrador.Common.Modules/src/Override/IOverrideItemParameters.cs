using Belrador.Ftdi;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// Describes one override item before the items are built: an item with a channel is a
    /// board or controller reached through that FTDI channel.
    /// </summary>
    public interface IOverrideItemParameters
    {
        string Key { get; }

        string DisplayName { get; }

        byte? BoardNumber { get; }

        FtdiChannel? Channel { get; }

        IEnumerable<IOverrideItemParameters> Children { get; }
    }
}
