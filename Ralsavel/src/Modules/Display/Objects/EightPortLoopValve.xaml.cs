/*
 * WPF user control for an eight-port loop valve that exposes four dependency properties its XAML
 * can bind to: the selected loop position, a position name, whether the valve is installed, and a
 * loop voltage. The defaults are the Load position, "Unknown", installed, and zero volts. The CLR
 * wrappers only call GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for EightPortLoopValve.xaml
    /// </summary>
    public partial class EightPortLoopValve : UserControl
    {
        #region Construction

        public EightPortLoopValve()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Dependency Properties

        /// <summary>
        /// The default is the Load position until a binding or setter supplies another value.
        /// </summary>
        public static readonly DependencyProperty LoopSelectPositionProperty = DependencyProperty.Register(
            nameof(LoopSelectPosition),
            typeof(Instrument7032D.LoopValvePositions),
            typeof(EightPortLoopValve),
            new PropertyMetadata(Instrument7032D.LoopValvePositions.Load));

        /// <summary>
        /// WPF bindings and styles call SetValue directly and skip this wrapper, so any logic added
        /// to the setter would not run for them.
        /// </summary>
        public Instrument7032D.LoopValvePositions LoopSelectPosition
        {
            get => (Instrument7032D.LoopValvePositions)GetValue(LoopSelectPositionProperty);
            set => this.SetValue(LoopSelectPositionProperty, value);
        }

        public static readonly DependencyProperty LoopValvePositionNameProperty = DependencyProperty.Register(
            nameof(LoopValvePositionName),
            typeof(string),
            typeof(EightPortLoopValve),
            new PropertyMetadata("Unknown"));

        public string LoopValvePositionName
        {
            get => (string)GetValue(LoopValvePositionNameProperty);
            set => this.SetValue(LoopValvePositionNameProperty, value);
        }

        /// <summary>
        /// The default is true, so the valve counts as installed unless something sets this to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsLoopValveInstalledProperty = DependencyProperty.Register(
            nameof(IsLoopValveInstalled),
            typeof(bool),
            typeof(EightPortLoopValve),
            new PropertyMetadata(true));

        public bool IsLoopValveInstalled
        {
            get => (bool)GetValue(IsLoopValveInstalledProperty);
            set => this.SetValue(IsLoopValveInstalledProperty, value);
        }

        /// <summary>
        /// Holds a double, so values must be doubles; the default is 0.
        /// </summary>
        public static readonly DependencyProperty LoopVoltageProperty = DependencyProperty.Register(nameof(LoopVoltage), typeof(double), typeof(EightPortLoopValve), new PropertyMetadata(0d));

        public double LoopVoltage
        {
            get => (double)GetValue(LoopVoltageProperty);
            set => SetValue(LoopVoltageProperty, value);
        }

        #endregion Dependency Properties
    }
}
