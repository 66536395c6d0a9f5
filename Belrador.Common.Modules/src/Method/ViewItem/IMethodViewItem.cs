namespace Belrador.Common.Modules.Method.ViewItem
{
    /// <summary>
    /// The part of a method view that the template selector reads.
    /// </summary>
    public interface IMethodViewItem
    {
        /// <summary>
        /// Key of the DataTemplate in the application resources.
        /// </summary>
        string TemplateName { get; }
    }
}
