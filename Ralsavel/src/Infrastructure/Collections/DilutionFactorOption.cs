/*
 * Builds the fixed drop-down choices for dilution factor, dilution type and container. Each option
 * class pairs an enum value with text from that enum's GetDisplayName extension and passes both to
 * OptionModelBase. Each collection class builds its list once in a private factory and exposes it
 * through a public static field, so every reader of that field gets the same ObservableCollection
 * instance and sees any change made to it.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Ralsavel.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class DilutionFactorOption : OptionModelBase<DilutionFactors>
    {
        #region Constructors

        public DilutionFactorOption() { }

        /// <summary>
        /// Text comes from DilutionFactors.GetDisplayName, so OneDotFive shows as 1.5x; a value
        /// with no case there, such as None, would get an empty name.
        /// </summary>
        public DilutionFactorOption(DilutionFactors value) : base(value.GetDisplayName(), value)
        {
        }

        #endregion Constructors
    }

    public class DilutionOption : OptionModelBase<DilutionTypes>
    {
        #region Constructors

        public DilutionOption() { }

        public DilutionOption(DilutionTypes value) : base(value.GetDisplayName(), value)
        {
        }

        #endregion Constructors
    }

    public class ContainerOption : OptionModelBase<ContainerTypes>
    {
        #region Constructors

        public ContainerOption() { }

        /// <summary>
        /// Glass shows as Glass and StainlessSteel as Stainless Steel; ContainerTypes.None would
        /// get an empty name, and it is not in ContainerOptions.
        /// </summary>
        public ContainerOption(ContainerTypes value) : base(value.GetDisplayName(), value)
        {
        }

        #endregion Constructors
    }

    public class DilutionFactorOptionsCollection
    {
        #region Methods

        private static ObservableCollection<DilutionFactorOption> GetDilutionFactorOptions()
        {
            // Four and None are left out here even though Four has both a display name and a
            // numeric value.
            return new ObservableCollection<DilutionFactorOption>
            {
                new DilutionFactorOption(DilutionFactors.OneDotFive),
                new DilutionFactorOption(DilutionFactors.Two),
                new DilutionFactorOption(DilutionFactors.Three),
                //only supported factors are 1.5,2,and 3
            };
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<DilutionFactorOption> DilutionFactorOptions = GetDilutionFactorOptions();

        #endregion Fields
    }

    public class DilutionOptionsCollection
    {
        #region Methods

        private static ObservableCollection<DilutionOption> GetDilutionOptions()
        {
            // DilutionTypes.None is not listed, so the only choices are Absolute and Factor, in
            // this order.
            return new ObservableCollection<DilutionOption>
            {
                new DilutionOption(DilutionTypes.Absolute),
                new DilutionOption(DilutionTypes.Factor)
            };
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<DilutionOption> DilutionOptions = GetDilutionOptions();

        #endregion Fields
    }

    public class ContainerOptionsCollection
    {
        #region Methods

        private static ObservableCollection<ContainerOption> GetContainerOptions()
        {
            return new ObservableCollection<ContainerOption>
            {
                new ContainerOption(ContainerTypes.Glass),
                new ContainerOption(ContainerTypes.StainlessSteel),
			};
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<ContainerOption> ContainerOptions = GetContainerOptions();

        #endregion Fields
    }
}
