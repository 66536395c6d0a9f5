/*
 * Wraps the four loop valve positions of Instrument7032D as drop-down options and keeps them in
 * one shared static list, built once by a private factory.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class LoopValvePositionOption : OptionModelBase<Instrument7032D.LoopValvePositions>
    {
        #region Constructors

        public LoopValvePositionOption() { }

        /// <summary>
        /// The label is the enum member's own name from ToString, so Backflush shows as Backflush;
        /// renaming a member changes the visible text.
        /// </summary>
        public LoopValvePositionOption(Instrument7032D.LoopValvePositions value) : base(value.ToString(), value)
        {
        }
        /// <summary>
        /// Use this overload when the member name is not the text that should be shown.
        /// </summary>
        public LoopValvePositionOption(string displayName, Instrument7032D.LoopValvePositions value) : base(displayName, value)
        {
        }

        #endregion Constructors
    }

    public class LoopValvePositionOptionsCollection
    {
        #region Methods

        private static ObservableCollection<LoopValvePositionOption> GetLoopValvePositionOptions()
        {
            // The order here is the order users see; all four positions are offered.
            return new ObservableCollection<LoopValvePositionOption>
            {
                new LoopValvePositionOption(Instrument7032D.LoopValvePositions.Load),
                new LoopValvePositionOption(Instrument7032D.LoopValvePositions.Bypass),
                new LoopValvePositionOption(Instrument7032D.LoopValvePositions.Inject),
                new LoopValvePositionOption(Instrument7032D.LoopValvePositions.Backflush)
            };
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<LoopValvePositionOption> LoopValvePositionOptions = GetLoopValvePositionOptions();

        #endregion Fields
    }
}
