/*
 * Picks a DataTemplate for method view items by using their TemplateName as an application
 * resource key.
 */
using Belrador.Common.Modules.Method.ViewItem;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Modules.Method.Views
{
    public class MethodViewTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                // A missing key or a resource that is not a DataTemplate gives null, which is
                // returned as is. Exceptions, such as no running Application, go to debug output
                // and then fall through to the base selector.
                if (item is IMethodViewItem methodViewItem) return Application.Current.Resources[methodViewItem.TemplateName] as DataTemplate;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
            return base.SelectTemplate(item, container);
        }
    }
}
