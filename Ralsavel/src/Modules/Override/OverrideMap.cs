/*
 * Builds the fixed tree of override entries once, as a process-wide singleton. The tree has one
 * root entry keyed by the instrument ID, with three children, each bound to its own FTDI channel
 * (A, C and D). The base class is given the column layout, and OverrideSettings reads this
 * instance through its own base constructor.
 */
using Belrador.Common.Modules.Override;
using Belrador.Ftdi;
using Ralsavel.Infrastructure.Constants;

namespace Ralsavel.Modules.Override
{
    internal sealed class OverrideMap : OverrideMapBase
    {
        /// <summary>
        /// The static constructor sets Instance before any member of this class is first used, so
        /// readers never see it null.
        /// </summary>
        static OverrideMap() => Instance = new OverrideMap();

        private OverrideMap() : base(OverrideLayout.Columns)
        {
            var rootElement = CreateParameters(AppConstants.INSTRUMENT_ID, "7032D");
            var children = new System.Collections.Generic.List<IOverrideItemParameters>
            {
                CreateParameters("Unicard7", AppConstants.BOARD_NUMBER, "Unicard 7", FtdiChannel.Channel_A),
                CreateParameters("IMSStreamController", "Stream Valve", FtdiChannel.Channel_C),
                CreateParameters("IMSLoopController", "Loop Valve", FtdiChannel.Channel_D)
            };
            SetChildren(rootElement, children);

            AddOverrideItem(rootElement);
        }

        public static OverrideMap Instance { get; }
    }
}
