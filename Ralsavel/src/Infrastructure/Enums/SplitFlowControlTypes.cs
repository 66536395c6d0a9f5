/*
 * Defines the split flow control choices, each mapped to a fraction and to matching label text by
 * two parallel switches that must be kept in step when members change.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum SplitFlowControlTypes
    {
        None,
        One,
        Two,
        Four,
        Five,
        Six,
        Eight,
        Ten,
        Twenty,
        Forty,
        OneHundred
    }

    internal static class SplitFlowControlTypesExtensions
    {
        #region Methods

        /// <summary>
        /// Each member maps to its count of hundredths, e.g. Forty gives 0.40 and OneHundred gives
        /// 1.00. Five has no case here, so like None it reaches the default and returns 0.
        /// </summary>
        internal static double GetValue(this SplitFlowControlTypes splitFlowControlType)
        {
            switch (splitFlowControlType)
            {
                case SplitFlowControlTypes.One:
                    return 0.01;

                case SplitFlowControlTypes.Two:
                    return 0.02;

                case SplitFlowControlTypes.Four:
                    return 0.04;

                case SplitFlowControlTypes.Six:
                    return 0.06;

                case SplitFlowControlTypes.Eight:
                    return 0.08;

                case SplitFlowControlTypes.Ten:
                    return 0.10;

                case SplitFlowControlTypes.Twenty:
                    return 0.20;

                case SplitFlowControlTypes.Forty:
                    return 0.40;

                case SplitFlowControlTypes.OneHundred:
                    return 1.00;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Labels are the GetValue numbers written with two decimals, e.g. Ten gives 0.10. None and
        /// Five both reach the default and show -- Select --, the same text that marks the
        /// unselected entry.
        /// </summary>
        internal static string GetDisplayName(this SplitFlowControlTypes splitFlowControlType)
        {
            switch (splitFlowControlType)
            {
                case SplitFlowControlTypes.One:
                    return "0.01";

                case SplitFlowControlTypes.Two:
                    return "0.02";

                case SplitFlowControlTypes.Four:
                    return "0.04";

                case SplitFlowControlTypes.Six:
                    return "0.06";

                case SplitFlowControlTypes.Eight:
                    return "0.08";

                case SplitFlowControlTypes.Ten:
                    return "0.10";

                case SplitFlowControlTypes.Twenty:
                    return "0.20";

                case SplitFlowControlTypes.Forty:
                    return "0.40";

                case SplitFlowControlTypes.OneHundred:
                    return "1.00";

                default:
                    return "-- Select --";
            }
        }

        #endregion Methods
    }
}
