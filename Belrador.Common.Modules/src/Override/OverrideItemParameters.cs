/*
 * Holds the key, display name, optional board number and optional FTDI channel of one override
 * item, all fixed at construction, plus a child list that OverrideMapBase.SetChildren replaces.
 * OverrideItem copies these values and builds one child item per entry of Children.
 */
using Belrador.Ftdi;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// The parameters OverrideMapBase creates; children are set once the parent exists.
    /// </summary>
    internal sealed class OverrideItemParameters : IOverrideItemParameters
    {
        #region Constructors

        internal OverrideItemParameters(string key, string displayName, byte? boardNumber, FtdiChannel? channel)
        {
            Key = key;
            DisplayName = displayName;
            BoardNumber = boardNumber;
            Channel = channel;
        }

        #endregion

        #region Properties

        public string Key { get; }

        public string DisplayName { get; }

        public byte? BoardNumber { get; }

        public FtdiChannel? Channel { get; }

        /// <summary>
        /// Starts as an empty list, so an item whose children were never set yields no children
        /// rather than null.
        /// </summary>
        public IEnumerable<IOverrideItemParameters> Children { get; internal set; } = new List<IOverrideItemParameters>();

        #endregion
    }
}
