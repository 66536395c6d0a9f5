/*
 * Defines how a dilution is specified and the text shown for each choice.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum DilutionTypes
    {
        None,
        Absolute,
        Factor
    }

    internal static class DilutionTypesExtensions
    {
        #region Methods
        /// <summary>
        /// Absolute and Factor return their own names; None returns an empty string, matching its
        /// absence from DilutionOptions.
        /// </summary>
        internal static string GetDisplayName(this DilutionTypes dilutionType)
        {
            switch (dilutionType)
            {
                case DilutionTypes.Absolute:
                    return "Absolute";

                case DilutionTypes.Factor:
                    return "Factor";

                default:
                    break;
            }
            return string.Empty;
        }
        #endregion Methods
    }
}
