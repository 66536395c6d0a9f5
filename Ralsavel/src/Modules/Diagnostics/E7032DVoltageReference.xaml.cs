/*
 * Shows a fixed table of sixteen positions and their voltages in the VoltRef list control. The
 * constructor builds the markup, fills a list of Data rows and assigns it as the control's
 * ItemsSource. Both columns are held as text, so the values appear exactly as typed.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Ralsavel.Modules.Diagnostics
{
    /// <summary>
    /// Interaction logic for E7032DVoltageReference.xaml
    /// </summary>
    public partial class E7032DVoltageReference : UserControl
    {
        public E7032DVoltageReference()
        {
            // Must run first: it creates the VoltRef element that the last step assigns to.
            InitializeComponent();

            IList<Data> VoltPositions = new List<Data>();

            VoltPositions.Add(new() { Position = "1", Voltage = "4.84" });
            VoltPositions.Add(new() { Position = "2", Voltage = "4.53" });
            VoltPositions.Add(new() { Position = "3", Voltage = "4.22" });
            VoltPositions.Add(new() { Position = "4", Voltage = "3.90" });
            VoltPositions.Add(new() { Position = "5", Voltage = "3.59" });
            VoltPositions.Add(new() { Position = "6", Voltage = "3.28" });
            VoltPositions.Add(new() { Position = "7", Voltage = "2.97" });
            VoltPositions.Add(new() { Position = "8", Voltage = "2.66" });
            VoltPositions.Add(new() { Position = "9", Voltage = "2.34" });
            VoltPositions.Add(new() { Position = "10", Voltage = "2.03" });
            VoltPositions.Add(new() { Position = "11", Voltage = "1.72" });
            VoltPositions.Add(new() { Position = "12", Voltage = "1.41" });
            VoltPositions.Add(new() { Position = "13", Voltage = "1.10" });
            VoltPositions.Add(new() { Position = "14", Voltage = "0.78" });
            VoltPositions.Add(new() { Position = "15", Voltage = "0.47" });
            VoltPositions.Add(new() { Position = "16", Voltage = "0.16" });

            // Assigned once. A plain List raises no change notifications, so rows added after this
            // point would not show.
            VoltRef.ItemsSource = VoltPositions;


        }
    }

    /// <summary>
    /// Row type for the voltage table. Both properties are strings, so binding shows them verbatim,
    /// with no numeric formatting or sorting.
    /// </summary>
    public class Data
    {
        public string Position { get; set; }
        public string Voltage { get; set; }

    }
}
