/*
 * WPF user control for a ten-port loop valve. Its dependency properties match those of the
 * eight-port control: loop position, defaulting to Load; position name, defaulting to "Unknown";
 * installed flag, defaulting to true; and loop voltage, defaulting to 0. The CLR wrappers only
 * call GetValue and SetValue, so bindings that go through the dependency properties skip them.
 */
using System.Windows;
using System.Windows.Controls;

using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for TenPortLoopValve.xaml
    /// </summary>
    public partial class TenPortLoopValve : UserControl
    {
        #region Construction

        public TenPortLoopValve()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Dependency Properties

        /// <summary>
        /// The owner type is TenPortLoopValve, so this property is registered separately from the
        /// eight-port control's property of the same name.
        /// </summary>
        public static readonly DependencyProperty LoopSelectPositionProperty = DependencyProperty.Register(
            nameof(LoopSelectPosition),
            typeof(Instrument7032D.LoopValvePositions),
            typeof(TenPortLoopValve),
            new PropertyMetadata(Instrument7032D.LoopValvePositions.Load));

        public Instrument7032D.LoopValvePositions LoopSelectPosition
        {
            get => (Instrument7032D.LoopValvePositions)GetValue(LoopSelectPositionProperty);
            set => this.SetValue(LoopSelectPositionProperty, value);
        }

        public static readonly DependencyProperty LoopValvePositionNameProperty = DependencyProperty.Register(
            nameof(LoopValvePositionName),
            typeof(string),
            typeof(TenPortLoopValve),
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
            typeof(TenPortLoopValve),
            new PropertyMetadata(true));

        public bool IsLoopValveInstalled
        {
            get => (bool)GetValue(IsLoopValveInstalledProperty);
            set => this.SetValue(IsLoopValveInstalledProperty, value);
        }

        public static readonly DependencyProperty LoopVoltageProperty = DependencyProperty.Register(nameof(LoopVoltage), typeof(double), typeof(TenPortLoopValve), new PropertyMetadata(0d));

        public double LoopVoltage
        {
            get => (double)GetValue(LoopVoltageProperty);
            set => SetValue(LoopVoltageProperty, value);
        }

        #endregion Dependency Properties
    }
}
