/*
 * Builds the drop-down choices for split flow control. Each option pairs a SplitFlowControlTypes
 * value with a label, which comes from GetDisplayName unless a caller supplies one. The collection
 * class builds one shared ObservableCollection of these options when its type initialises, and
 * bindings reuse it.
 */
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;
using Ralsavel.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Collections
{
    public class SplitFlowControlOption : OptionModelBase<SplitFlowControlTypes>
    {
        #region Constructors

        public SplitFlowControlOption() { }

        /// <summary>
        /// Label comes from GetDisplayName: Twenty gives "0.20" and None gives "-- Select --".
        /// </summary>
        public SplitFlowControlOption(SplitFlowControlTypes value) : base(value.GetDisplayName(), value)
        {
        }
        /// <summary>
        /// Lets a caller give its own label in place of the fraction text.
        /// </summary>
        public SplitFlowControlOption(string displayName, SplitFlowControlTypes value) : base(displayName, value)
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// Five exists in the enum but is not in this list, so it is never offered.
    /// </summary>
    public class SplitFlowControlOptionsCollection
    {
        #region Methods

        /// <summary>
        /// None is listed first so that "-- Select --" heads the list; the rest run in ascending
        /// fraction.
        /// </summary>
        private static ObservableCollection<SplitFlowControlOption> GetSplitFlowControlOptions()
        {
            // Builds a new collection on each call, but only the static field initialiser calls
            // it, so bindings share one list.
            return new ObservableCollection<SplitFlowControlOption>
            {
                new SplitFlowControlOption(SplitFlowControlTypes.None),
                new SplitFlowControlOption(SplitFlowControlTypes.One),
                new SplitFlowControlOption(SplitFlowControlTypes.Two),
                new SplitFlowControlOption(SplitFlowControlTypes.Four),
                new SplitFlowControlOption(SplitFlowControlTypes.Six),
                new SplitFlowControlOption(SplitFlowControlTypes.Eight),
                new SplitFlowControlOption(SplitFlowControlTypes.Ten),
                new SplitFlowControlOption(SplitFlowControlTypes.Twenty),
                new SplitFlowControlOption(SplitFlowControlTypes.Forty),
                new SplitFlowControlOption(SplitFlowControlTypes.OneHundred)
            };
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// A single shared instance, built when the type initialises.
        /// </summary>
        public static ObservableCollection<SplitFlowControlOption> SplitFlowControlOptions = GetSplitFlowControlOptions();

        #endregion Fields
    }
}
