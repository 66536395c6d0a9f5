/*
 * Builds, once, the shared list of sixteen-port valve choices for a drop-down, with positions One
 * through Sixteen in order.
 */
using System.Collections.ObjectModel;
using Belrador.IMS.Enums;
using Belrador.IMS.Models.DropDownOptions.OptionModels;

namespace Belrador.IMS.Models.DropDownOptions.OptionCollections
{
    public static class SixteenPortValveOptionCollection
    {
        /// <summary>
        /// Public, static and created at type initialization, so all bindings share this one
        /// collection.
        /// </summary>
        public static ObservableCollection<ValvePositionOption> SixteenPortValveOptions =
            GetSixteenPortValveOptions();

        private static ObservableCollection<ValvePositionOption> GetSixteenPortValveOptions()
        {
            // Unlike the eight-port list there is no Unknown placeholder and no Zero entry, so the
            // first item is One. Each label comes from the position's GetDisplayName through the
            // ValvePositionOption constructor.
            return new ObservableCollection<ValvePositionOption>
            {
                new ValvePositionOption(CommonValvePosition.One),
                new ValvePositionOption(CommonValvePosition.Two),
                new ValvePositionOption(CommonValvePosition.Three),
                new ValvePositionOption(CommonValvePosition.Four),
                new ValvePositionOption(CommonValvePosition.Five),
                new ValvePositionOption(CommonValvePosition.Six),
                new ValvePositionOption(CommonValvePosition.Seven),
                new ValvePositionOption(CommonValvePosition.Eight),
                new ValvePositionOption(CommonValvePosition.Nine),
                new ValvePositionOption(CommonValvePosition.Ten),
                new ValvePositionOption(CommonValvePosition.Eleven),
                new ValvePositionOption(CommonValvePosition.Twelve),
                new ValvePositionOption(CommonValvePosition.Thirteen),
                new ValvePositionOption(CommonValvePosition.Fourteen),
                new ValvePositionOption(CommonValvePosition.Fifteen),
                new ValvePositionOption(CommonValvePosition.Sixteen)
            };
        }
    }
}
