/*
 * Defines the container types and the display text used for them in drop-down options.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum ContainerTypes
    {
        Glass,
        StainlessSteel,
        None
    }

    internal static class ContainerTypesExtensions
    {
        #region Methods

        /// <summary>
        /// Glass gives Glass and StainlessSteel gives Stainless Steel; None and any value without a
        /// case fall through to an empty string.
        /// </summary>
        internal static string GetDisplayName(this ContainerTypes containerType)
        {
            switch (containerType)
            {
                case ContainerTypes.Glass:
                    return "Glass";

                case ContainerTypes.StainlessSteel:
                    return "Stainless Steel";

                default:
                    break;
            }
            return string.Empty;
        }

        #endregion Methods
    }
}
