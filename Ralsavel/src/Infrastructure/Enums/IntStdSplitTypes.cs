/*
 * Defines the internal-standard split choices with a numeric value and a label for each.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum IntStdSplitTypes
    {
        None,
        Five,
        Twenty
    }

    internal static class IntStdSplitTypesExtensions
    {
        #region Methods

        /// <summary>
        /// Five maps to 0.05, five hundredths, and Twenty to 0.20; None and any value without a
        /// case yield 0.
        /// </summary>
        internal static double GetValue(this IntStdSplitTypes intStdSplitType)
        {
            switch (intStdSplitType)
            {
                case IntStdSplitTypes.Five:
                    return 0.05;

                case IntStdSplitTypes.Twenty:
                    return 0.20;

                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Labels are GetValue's numbers as text; None shows -- Select -- so it serves as the
        /// prompt in a list.
        /// </summary>
        internal static string GetDisplayName(this IntStdSplitTypes intStdSplitType)
        {
            switch (intStdSplitType)
            {
                case IntStdSplitTypes.Five:
                    return "0.05";

                case IntStdSplitTypes.Twenty:
                    return "0.2";

                default:
                    break;
            }
            return "-- Select --";
        }

        #endregion Methods
    }
}
