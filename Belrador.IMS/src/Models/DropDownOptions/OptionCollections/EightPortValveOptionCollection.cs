/*
 * Builds, once, the shared list of eight-port valve choices for a drop-down, in ascending order
 * with half positions between whole ones.
 */
using System.Collections.ObjectModel;
using Belrador.IMS.Enums;
using Belrador.IMS.Models.DropDownOptions.OptionModels;

namespace Belrador.IMS.Models.DropDownOptions.OptionCollections
{
    public static class EightPortValveOptionCollection
    {
        private const string POSITION_PREFIX = "Position ";

        /// <summary>
        /// Static and public, so every binding shares one collection instance created at type
        /// initialization, and a change made through it is seen by all users.
        /// </summary>
        public static ObservableCollection<ValvePositionOption> EightPortValveOptions = GetEightPortValveOptions();

        private static ObservableCollection<ValvePositionOption> GetEightPortValveOptions()
        {
            // Unknown heads the list with the "--Select--" label as an empty choice. Every other
            // entry takes its label from the position's GetDisplayName, running Zero, One,
            // OneDotFive and so on up to Eight.
            return new ObservableCollection<ValvePositionOption>
            {
                new ValvePositionOption(CommonValvePosition.Unknown, "--Select--"),
                new ValvePositionOption(CommonValvePosition.Zero),
                new ValvePositionOption(CommonValvePosition.One),
                new ValvePositionOption(CommonValvePosition.OneDotFive),
                new ValvePositionOption(CommonValvePosition.Two),
                new ValvePositionOption(CommonValvePosition.TwoDotFive),
                new ValvePositionOption(CommonValvePosition.Three),
                new ValvePositionOption(CommonValvePosition.ThreeDotFive),
                new ValvePositionOption(CommonValvePosition.Four),
                new ValvePositionOption(CommonValvePosition.FourDotFive),
                new ValvePositionOption(CommonValvePosition.Five),
                new ValvePositionOption(CommonValvePosition.FiveDotFive),
                new ValvePositionOption(CommonValvePosition.Six),
                new ValvePositionOption(CommonValvePosition.SixDotFive),
                new ValvePositionOption(CommonValvePosition.Seven),
                new ValvePositionOption(CommonValvePosition.SevenDotFive),
                new ValvePositionOption(CommonValvePosition.Eight)
            };
        }
    }
}
