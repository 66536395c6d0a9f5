/*
 * Picks a template by the item's runtime interface; items that match neither interface are logged
 * to debug output and handed to the base selector.
 */
namespace Belrador.ThirdParty.TelerikUI.Selectors
{
  using System;
  using System.Diagnostics;
  using System.Windows;
  using System.Windows.Controls;
  using Belrador.SL2.Interfaces;
  using Belrador.SL2.Models.Base;

  public class CalibrationItemTemplateSelector : DataTemplateSelector
  {
    public DataTemplate TemperatureZoneCalibrationItem { get; set; }
    public DataTemplate DefaultCalibrationItem { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      try
      {
        // This test runs first, so an item implementing both interfaces gets the temperature-zone
        // template.
        if (item is ITemperatureZone<double>)
          return TemperatureZoneCalibrationItem;
        if (item is ICalibration<double>)
          return DefaultCalibrationItem;
        // Null or unmatched items reach here; the catch logs the exception and control falls
        // through to the base call.
        throw new ArgumentNullException("Item must be of type ICalibration<double>");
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
