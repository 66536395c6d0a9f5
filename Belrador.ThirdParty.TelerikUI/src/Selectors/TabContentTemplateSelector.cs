/*
 * Resolves a tab's content template by looking up the item's TemplateName in the application-level
 * resources; items that are not tabs are logged and passed to the base selector.
 */
namespace Belrador.ThirdParty.TelerikUI.Selectors
{
  using System;
  using System.Diagnostics;
  using System.Windows;
  using System.Windows.Controls;
  using Belrador.Common.Modules.Navigation.TabControl.Item;

  public class TabContentTemplateSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      try
      {
        ITabItem tabItem = item as ITabItem;
        if (tabItem == null)
          throw new ArgumentNullException("Item must be of type ITabITem");
        // A missing key or a resource that is not a DataTemplate yields null here rather than an
        // exception.
        return Application.Current.Resources[tabItem.TemplateName] as DataTemplate;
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
