/*
 * Only getters are declared, so the description is read through this interface, never changed;
 * TemplateName and ViewType share names with IMethodViewItem's members.
 */
namespace Belrador.Common.Modules.Method.ViewItem
{
    /// <summary>
    /// The fixed description of one method view.
    /// </summary>
    public interface IMethodViewItemParameters<TMethodType, TViewType>
    {
        string Extension { get; }

        int Index { get; }

        bool IsDefault { get; }

        TMethodType MethodType { get; }

        string NavButtonHeader { get; }

        string TemplateName { get; }

        string ViewTitle { get; }

        TViewType ViewType { get; }
    }
}
