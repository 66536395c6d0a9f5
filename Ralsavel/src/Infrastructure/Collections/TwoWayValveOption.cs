/*
 * Offers the two-way valve controller choices as drop-down options, with labels written out here
 * rather than derived from the enum, held in one shared static list built once.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Belrador.IMS.Valves;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class TwoWayValveTypeOption : OptionModelBase<ValveControllerType>
    {
        #region Constructors

        public TwoWayValveTypeOption() { }

        /// <summary>
        /// Only this labelled constructor takes a value, so every option must be given its text; no
        /// enum-to-text mapping is applied.
        /// </summary>
        public TwoWayValveTypeOption(string displayName, ValveControllerType value) : base(displayName, value)
        {
        }

        #endregion Constructors
    }

    public class TwoWayValveOptionsCollection
    {
        #region Methods

        private static ObservableCollection<TwoWayValveTypeOption> GetTwoWayValveOptions()
        {
            // HighFlow8Port appears as 8 Port and TenPort as 10 Port; None is listed first and
            // shows as None.
            return new ObservableCollection<TwoWayValveTypeOption>
            {
                new TwoWayValveTypeOption("None", ValveControllerType.None),
                new TwoWayValveTypeOption("8 Port", ValveControllerType.HighFlow8Port),
                new TwoWayValveTypeOption("10 Port", ValveControllerType.TenPort)
            };
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<TwoWayValveTypeOption> TwoWayValveOptions = GetTwoWayValveOptions();

        #endregion Fields
    }
}
