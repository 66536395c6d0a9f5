/*
 * Base for maps from a view type to the parameters of one view. Every entry is tied to the method
 * type and file extension given to the constructor.
 */
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Method.ViewItem;

namespace Belrador.Common.Modules.Method.Maps
{
    public abstract class MethodItemViewMapBase<TMethodType, TViewType> : GenericMapBase<TViewType, IMethodViewItemParameters<TMethodType, TViewType>>
    {
        /*FIELDS********************************************************************/
        private readonly TMethodType _MethodType;
        private readonly string _Extension;
        private int _Index;

        public MethodItemViewMapBase(TMethodType methodType, string extension)
        {
            _MethodType = methodType;
            _Extension = extension;
        }

        /*METHODS*******************************************************************/

        protected void AddMapItem(TViewType viewType, string navButtonHeader, string viewTitle, bool isDefaultView = false)
        {
            // Example: a view type whose ToString is Summary yields SummaryTemplate, the resource
            // key that MethodViewTemplateSelector looks up.
            var templateName = viewType.ToString() + "Template";
            // _Index++ numbers views from 0 in the order they are added, separately for each map
            // instance.
            var methodViewItemParameters = new MethodViewItemParameters<TMethodType, TViewType>(_Index++, _MethodType, viewType, _Extension, navButtonHeader, templateName, viewTitle, isDefaultView);
            AddMapItem(viewType, methodViewItemParameters);
        }
    }
}
