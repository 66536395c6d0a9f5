/*
 * Supplies the selectable positions of the E7032 rotary autosampler as drop-down options.
 * E7032PositionOption takes its label from E7032PositionsConverter.GetDisplayName rather than from
 * an extension method, and passes the enum value through unchanged beside that label.
 * E7032PositionOptionsCollection builds a list of 33 entries, Pos0 through Pos32, once, and holds
 * it in a public static field shared by every reader.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class E7032PositionOption : OptionModelBase<E7032Positions>
    {
        #region Constructors

        public E7032PositionOption() { }

        /// <summary>
        /// The label is whatever E7032PositionsConverter returns for this value; the value itself
        /// goes to the base unchanged, so a selection can be matched by enum member and not by
        /// text.
        /// </summary>
        public E7032PositionOption(E7032Positions value) : base(E7032PositionsConverter.GetDisplayName(value), value)
        {
        }

        #endregion Constructors
    }

    public class E7032PositionOptionsCollection
    {
        #region Methods

        private static ObservableCollection<E7032PositionOption> Get7032PositionOptions()
        {
            // Entries are added in ascending order and ObservableCollection keeps insertion order,
            // so each entry's index equals its position number, e.g. index 5 holds Pos5 and the
            // last index, 32, holds Pos32.
            return new ObservableCollection<E7032PositionOption>
            {
                new E7032PositionOption(E7032Positions.Pos0),
                new E7032PositionOption(E7032Positions.Pos1),
                new E7032PositionOption(E7032Positions.Pos2),
                new E7032PositionOption(E7032Positions.Pos3),
                new E7032PositionOption(E7032Positions.Pos4),
                new E7032PositionOption(E7032Positions.Pos5),
                new E7032PositionOption(E7032Positions.Pos6),
                new E7032PositionOption(E7032Positions.Pos7),
                new E7032PositionOption(E7032Positions.Pos8),
                new E7032PositionOption(E7032Positions.Pos9),
                new E7032PositionOption(E7032Positions.Pos10),
                new E7032PositionOption(E7032Positions.Pos11),
                new E7032PositionOption(E7032Positions.Pos12),
                new E7032PositionOption(E7032Positions.Pos13),
                new E7032PositionOption(E7032Positions.Pos14),
                new E7032PositionOption(E7032Positions.Pos15),
                new E7032PositionOption(E7032Positions.Pos16),
                new E7032PositionOption(E7032Positions.Pos17),
                new E7032PositionOption(E7032Positions.Pos18),
                new E7032PositionOption(E7032Positions.Pos19),
                new E7032PositionOption(E7032Positions.Pos20),
                new E7032PositionOption(E7032Positions.Pos21),
                new E7032PositionOption(E7032Positions.Pos22),
                new E7032PositionOption(E7032Positions.Pos23),
                new E7032PositionOption(E7032Positions.Pos24),
                new E7032PositionOption(E7032Positions.Pos25),
                new E7032PositionOption(E7032Positions.Pos26),
                new E7032PositionOption(E7032Positions.Pos27),
                new E7032PositionOption(E7032Positions.Pos28),
                new E7032PositionOption(E7032Positions.Pos29),
                new E7032PositionOption(E7032Positions.Pos30),
                new E7032PositionOption(E7032Positions.Pos31),
                new E7032PositionOption(E7032Positions.Pos32),
            };
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// Set from Get7032PositionOptions during static initialization, so the list is created
        /// once per type; the field is not readonly, and code that captured the earlier instance
        /// keeps it if the field is reassigned.
        /// </summary>
        public static ObservableCollection<E7032PositionOption> E7032PositionOptions = Get7032PositionOptions();

        #endregion Fields
    }
}
