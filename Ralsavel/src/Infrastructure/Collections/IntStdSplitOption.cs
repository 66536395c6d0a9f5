/*
 * Provides internal-standard split choices as drop-down options, each labelled by
 * IntStdSplitTypes.GetDisplayName unless a caller supplies its own text, with one shared static
 * list built once.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Ralsavel.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class IntStdSplitOption : OptionModelBase<IntStdSplitTypes>
    {
        #region Constructors

        public IntStdSplitOption() { }

        public IntStdSplitOption(IntStdSplitTypes value) : base(value.GetDisplayName(), value)
        {
        }
        /// <summary>
        /// Lets a caller set the label directly, for example to show text other than the -- Select
        /// -- that None gets otherwise.
        /// </summary>
        public IntStdSplitOption(string displayName, IntStdSplitTypes value) : base(displayName, value)
        {
        }

        #endregion Constructors
    }

    public class IntStdSplitOptionsCollection
    {
        #region Methods

        private static ObservableCollection<IntStdSplitOption> GetIntStdSplitOptions()
        {
            // None comes first and reads as -- Select -- through GetDisplayName, so it is the
            // prompt entry above 0.05 and 0.2.
            return new ObservableCollection<IntStdSplitOption>
            {
                new IntStdSplitOption(IntStdSplitTypes.None),
                new IntStdSplitOption(IntStdSplitTypes.Five),
                new IntStdSplitOption(IntStdSplitTypes.Twenty)
            };
        }

        #endregion Methods

        #region Fields

        public static ObservableCollection<IntStdSplitOption> IntStdSplitOptions = GetIntStdSplitOptions();

        #endregion Fields
    }
}
