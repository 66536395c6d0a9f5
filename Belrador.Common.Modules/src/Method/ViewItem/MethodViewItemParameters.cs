/*
 * Immutable value holder for one view: its index, method and view types, extension, navigation
 * header, template key, title and default flag. MethodItemViewMapBase creates these with
 * TemplateName set to the view type name plus Template.
 */
using Prism.Mvvm;

namespace Belrador.Common.Modules.Method.ViewItem
{
    public sealed class MethodViewItemParameters<TMethodType, TViewType> : BindableBase, IMethodViewItemParameters<TMethodType, TViewType>
    {
        public MethodViewItemParameters(int index, TMethodType methodType, TViewType viewType, string extension, string navButtonHeader, string templateName, string viewTitle, bool isDefault = false)
        {
            Index = index;
            MethodType = methodType;
            ViewType = viewType;
            Extension = extension;
            NavButtonHeader = navButtonHeader;
            TemplateName = templateName;
            ViewTitle = viewTitle;
            // Is false when the constructor argument is left out.
            IsDefault = isDefault;
        }

        public string Extension { get; }
        public TMethodType MethodType { get; }
        public string TemplateName { get; }
        public string ViewTitle { get; }
        public TViewType ViewType { get; }
        public string NavButtonHeader { get; }
        public bool IsDefault { get; }
        public int Index { get; }
    }
}
