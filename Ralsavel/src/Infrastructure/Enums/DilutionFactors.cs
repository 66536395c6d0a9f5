/*
 * Defines the dilution factors with two mappings keyed on the same members, one to display text
 * and one to a double; both switches must gain a case when a member is added.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum DilutionFactors
    {
        OneDotFive,
        Two,
        Three,
        Four,
        None
    }

    internal static class DilutionFactorsExtensions
    {
        #region Methods

        /// <summary>
        /// Each factor gets its number followed by x, e.g. Two gives 2x; None reaches the default
        /// and returns an empty string.
        /// </summary>
        internal static string GetDisplayName(this DilutionFactors dilutionFactor)
        {
            switch (dilutionFactor)
            {
                // Factors
                case DilutionFactors.OneDotFive:
                    return "1.5x";

                case DilutionFactors.Two:
                    return "2x";

                case DilutionFactors.Three:
                    return "3x";

                case DilutionFactors.Four:
                    return "4x";

                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the factor as a number, e.g. OneDotFive gives 1.5; None or any value without a
        /// case gives 0, which callers that divide by the result need to handle.
        /// </summary>
        internal static double GetDouble(this DilutionFactors dilutionFactor)
        {
            switch (dilutionFactor)
            {
                // Factors
                case DilutionFactors.OneDotFive:
                    return 1.5;

                case DilutionFactors.Two:
                    return 2;

                case DilutionFactors.Three:
                    return 3;

                case DilutionFactors.Four:
                    return 4;

                default:
                    break;
            }
            return 0;
        }

        #endregion Methods
    }
}
