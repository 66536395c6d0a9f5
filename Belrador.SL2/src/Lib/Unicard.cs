/*
 * Builds a board from its map in the constructor. Each component is registered by name in one
 * shared index and also placed in a list for its kind. The calibration file is then laid over the
 * calibrated kinds. Name lookups go through the index after following an optional alias, and the
 * channel setters and internal getters work on the kind lists. Calibration makes a round trip
 * between the file and the zones, analog inputs, pressure sensors and voltage sensors. The
 * link-active flag is one-shot: LinkActive sets it and TakeLinkActive reads and clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Belrador.Common.Enums;
using Belrador.Logging;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.Base.Interfaces;
using Prism.Events;

namespace Belrador.SL2.Lib
{
    /// <summary>
    /// One Unicard board: its components, built by name from the board map, and the board-wide
    /// settings the SL2 frames use. Building never throws: a missing or bad board file or
    /// calibration file is logged and leaves the board without those components or with the
    /// file's default calibration. A name that is not on the board gets null.
    /// <para>The calibration (gain, zero, display name of the zones and analog inputs) is kept in
    /// "Unicard{n}.Calibration" (XML, see CalibrationFile) in the map's calibration folder.</para>
    /// </summary>
    public sealed class Unicard : IDisposable
    {
        #region Fields
        /// <summary>
        /// Receives the errors from building, loading and saving: parameters.LogDirectory, or the
        /// map's CalibrationPath through the three-argument public constructor.
        /// </summary>
        private readonly string _LogDirectory;
        /// <summary>
        /// Every built component under its definition name; a component enters this index and its
        /// kind list together, so each indexed component sits in exactly one list below.
        /// </summary>
        private readonly Dictionary<string, IPhysicalComponent> _Components = new Dictionary<string, IPhysicalComponent>();
        /// <summary>
        /// Maps an alias to a component name; an alias is not checked against _Components, and an
        /// alias equal to a real name hides that component from Get.
        /// </summary>
        private readonly Dictionary<string, string> _Links = new Dictionary<string, string>();
        /// <summary>
        /// Kind lists in board-definition order; the channel setters, ToString and the calibration
        /// pass read them, and the getters hand them out.
        /// </summary>
        private readonly List<TemperatureZone> _TemperatureZones = new List<TemperatureZone>();
        private readonly List<Solenoid> _Solenoids = new List<Solenoid>();
        private readonly List<TwoPosValve> _TwoPosValves = new List<TwoPosValve>();
        private readonly List<LED> _LEDs = new List<LED>();
        private readonly List<GCOut> _GCOuts = new List<GCOut>();
        private readonly List<GCIn> _GCIns = new List<GCIn>();
        private readonly List<MPOSBit> _MPOSBits = new List<MPOSBit>();
        private readonly List<AnalogIn> _AnalogIns = new List<AnalogIn>();
        private readonly List<PressureSensor> _PressureSensors = new List<PressureSensor>();
        private readonly List<VoltageSensor> _VoltageSensors = new List<VoltageSensor>();
        private readonly List<AnalogOut> _AnalogOuts = new List<AnalogOut>();
        private readonly List<MultiPositionValve> _MultiPositionValves = new List<MultiPositionValve>();
        /// <summary>
        /// Volatile so a value set on one thread is seen by the thread that takes it.
        /// </summary>
        private volatile bool _LinkActive;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the board from "Unicard{BoardNumber}.xml" in parameters.CalibrationPath.
        /// </summary>
        public Unicard(IUnicardControllerParameters parameters)
            : this(parameters.EventAggregator, new BoardMap(parameters.CalibrationPath, parameters.BoardNumber), parameters.BoardNumber, parameters.LogDirectory)
        {
        }

        /// <summary>
        /// Uses the map's CalibrationPath as the log directory as well.
        /// </summary>
        public Unicard(IEventAggregator eventAggregator, MapBase map, byte boardNumber)
            : this(eventAggregator, map, boardNumber, map?.CalibrationPath)
        {
        }

        /// <summary>
        /// Order matters: components must exist before the calibration is loaded, because items
        /// that match no component are skipped.
        /// </summary>
        private Unicard(IEventAggregator eventAggregator, MapBase map, byte boardNumber, string logDirectory)
        {
            BoardNumber = boardNumber;
            MapBase = map;
            _LogDirectory = logDirectory;
            try
            {
                // A throw part way leaves the kinds already added in place and the later ones
                // empty, since Build adds one kind after another.
                Build(eventAggregator, map.GetBoardDefinition());
            }
            catch (Exception e)
            {
                DebugLog.WriteToLog(_LogDirectory, e, $"Unicard{BoardNumber}");
            }
            // Runs even after a failed build; with no components, every calibration item is
            // skipped.
            LoadCalibrationData();
        }
        #endregion

        #region Properties
        public byte BoardNumber { get; }

        public MapBase MapBase { get; }

        /// <summary>
        /// Inverts the ready state read on the GC inputs.
        /// </summary>
        public bool InverseGCReady { get; set; }

        public bool IsSolenoidsInversed { get; set; }

        public bool IsTwoPosValvesInversed { get; set; }

        public ContactType GCReadyContactType { get; set; } = ContactType.IsClosedWhenGCIsReady;

        /// <summary>
        /// The consecutive missed reads still reported as communicating.
        /// </summary>
        public int CommFailCountThreshold { get; set; } = 2;

        public bool IgnoreGCOut1Shutdown { get; set; }

        public bool IgnoreGCOut2Shutdown { get; set; }

        /// <summary>
        /// Setting true sends the link-active flag in the next host frame only.
        /// </summary>
        public bool LinkActive { set { _LinkActive = value; } }

        /// <summary>
        /// Each channel setter sets the first component of its kind with that channel, and does
        /// nothing if there is none; for example, LED2 = true sets the LED whose Channel is 2.
        /// </summary>
        public bool LED1 { set { _LEDs.FirstOrDefault(x => x.Channel == 1)?.SetValue(value); } }

        public bool LED2 { set { _LEDs.FirstOrDefault(x => x.Channel == 2)?.SetValue(value); } }

        public bool TwoPosA { set { _TwoPosValves.FirstOrDefault(x => x.Channel == 1)?.SetValue(value); } }

        public bool TwoPosB { set { _TwoPosValves.FirstOrDefault(x => x.Channel == 2)?.SetValue(value); } }

        public bool GCOut1 { set { _GCOuts.FirstOrDefault(x => x.Channel == 1)?.SetValue(value); } }

        public bool GCOut2 { set { _GCOuts.FirstOrDefault(x => x.Channel == 2)?.SetValue(value); } }

        internal bool IsMPOSBitsEnabled { get; private set; }
        #endregion

        #region Settings
        /// <summary>
        /// Lets the analog outputs act as on/off virtual valves.
        /// </summary>
        public void SetIsVirtualComponentsEnabled(bool value)
        {
            // Only sets the flag on each output that exists now; the board keeps no copy of it.
            foreach (var analogOut in _AnalogOuts)
                analogOut.IsVirtualComponentEnabled = value;
        }

        /// <summary>
        /// Sends the MPOS bits in the host frame (otherwise they go out as 0).
        /// </summary>
        public void SetIsMPOSBitsEnabled(bool value)
        {
            IsMPOSBitsEnabled = value;
        }

        /// <summary>
        /// Makes virtualComponentName another name of the component componentName, so both
        /// names get the same component (the same channels).
        /// </summary>
        public void AddLinkComponent(string componentName, string virtualComponentName)
        {
            // A later call with the same alias replaces its target; Get follows a link one step
            // only, so chained aliases are not resolved. Example: after AddLinkComponent("Sol1",
            // "V1"), GetSolenoid("V1") returns the component named Sol1.
            _Links[virtualComponentName] = componentName;
        }
        #endregion

        #region Get
        /// <summary>
        /// Each typed getter returns null when the name, after following a link, is absent or
        /// belongs to another kind, for example GetSolenoid on an LED's name.
        /// </summary>
        public AnalogIn GetAnalogIn(string name) => Get<AnalogIn>(name);

        public AnalogOut GetAnalogOut(string name) => Get<AnalogOut>(name);

        public GCIn GetGCIn(string name) => Get<GCIn>(name);

        public GCOut GetGCOut(string name) => Get<GCOut>(name);

        public MPOSBit GetMPOSBit(string name) => Get<MPOSBit>(name);

        public LED GetLED(string name) => Get<LED>(name);

        public MultiPositionValve GetMultiPositionValve(string name) => Get<MultiPositionValve>(name);

        public PressureSensor GetPressureSensor(string name) => Get<PressureSensor>(name);

        public Solenoid GetSolenoid(string name) => Get<Solenoid>(name);

        public TemperatureZone GetTemperatureZone(string name) => Get<TemperatureZone>(name);

        public TwoPosValve GetTwoPosValve(string name) => Get<TwoPosValve>(name);

        public VoltageSensor GetVoltageSensor(string name) => Get<VoltageSensor>(name);

        /// <summary>
        /// These return the live lists themselves, not snapshots.
        /// </summary>
        public IEnumerable<AnalogIn> GetAnalogIns() => _AnalogIns;

        public IEnumerable<AnalogOut> GetAnalogOuts() => _AnalogOuts;

        public IEnumerable<PressureSensor> GetPressureSensors() => _PressureSensors;

        public IEnumerable<Solenoid> GetSolenoids() => _Solenoids;

        public IEnumerable<TemperatureZone> GetTemperatureZones() => _TemperatureZones;

        public IEnumerable<TwoPosValve> GetTwoPosValves() => _TwoPosValves;

        internal IEnumerable<VoltageSensor> GetVoltageSensors() => _VoltageSensors;

        internal IEnumerable<LED> GetLEDs() => _LEDs;

        internal IEnumerable<GCOut> GetGCOuts() => _GCOuts;

        internal IEnumerable<GCIn> GetGCIns() => _GCIns;

        internal IEnumerable<MPOSBit> GetMPOSBits() => _MPOSBits;

        internal IEnumerable<MultiPositionValve> GetMultiPositionValves() => _MultiPositionValves;

        /// <summary>
        /// Returns the link-active flag and clears it.
        /// </summary>
        internal bool TakeLinkActive()
        {
            // The flag is cleared after each take, so one LinkActive = true is seen by only one
            // take.
            var value = _LinkActive;
            _LinkActive = false;
            return value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Republishes the current state of the named component.
        /// </summary>
        public void RefreshComponent(string name)
        {
            // Goes through Get, so alias names work too; an unknown name does nothing.
            Get<IPhysicalComponent>(name)?.Refresh();
        }

        /// <summary>
        /// Writes the gain, zero and display name of every zone and analog input to the
        /// calibration file; a failure is logged.
        /// </summary>
        public void SaveCalibrationData()
        {
            try
            {
                // Only the four calibrated kinds are written, in the order zones, analog inputs,
                // pressure sensors, voltage sensors.
                var file = new CalibrationFile();
                foreach (var component in GetCalibratedComponents())
                    file.Items.Add(new ComponentDefinition { Name = component.Name, Gain = component.Gain.Value, Zero = component.Zero.Value, DisplayName = component.DisplayName.Value });
                // Creates the folder first; GetFullPath resolves a relative or empty calibration
                // path against the working directory.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(GetCalibrationFilePath())));
                // File.Create truncates an existing file, so items for components no longer on the
                // board are dropped.
                using (var stream = File.Create(GetCalibrationFilePath()))
                    new XmlSerializer(typeof(CalibrationFile)).Serialize(stream, file);
            }
            catch (Exception e)
            {
                DebugLog.WriteToLog(_LogDirectory, e, $"Unicard{BoardNumber}");
            }
        }

        /// <summary>
        /// The board's metadata, e.g. "Unicard7: 4 temperature zones, 5 solenoids, ...".
        /// </summary>
        public override string ToString()
        {
            return $"Unicard{BoardNumber}: {_TemperatureZones.Count} temperature zones, {_Solenoids.Count} solenoids, " +
                   $"{_TwoPosValves.Count} two-position valves, {_PressureSensors.Count} pressure sensors, " +
                   $"{_VoltageSensors.Count} voltage sensors, {_AnalogIns.Count} analog inputs, {_AnalogOuts.Count} analog outputs, " +
                   $"{_GCIns.Count} GC inputs, {_GCOuts.Count} GC outputs, {_LEDs.Count} LEDs, {_MPOSBits.Count} MPOS bits, " +
                   $"{_MultiPositionValves.Count} multi-position valves";
        }

        public void Dispose()
        {
            // Clears only the name index. The kind lists and components remain, so afterwards Get
            // returns null while the list getters still return the components.
            _Components.Clear();
        }
        #endregion

        #region Private Methods
        private void Build(IEventAggregator eventAggregator, BoardDefinition definition)
        {
            // This order sets the list order and decides which kind keeps a name that two kinds
            // share: the earlier kind wins, for example a zone over a solenoid.
            Add(_TemperatureZones, definition.TemperatureZones, d => new TemperatureZone(eventAggregator, BoardNumber, d));
            Add(_Solenoids, definition.Solenoids, d => new Solenoid(eventAggregator, BoardNumber, d));
            Add(_TwoPosValves, definition.TwoPosValves, d => new TwoPosValve(eventAggregator, BoardNumber, d));
            Add(_LEDs, definition.LEDs, d => new LED(eventAggregator, BoardNumber, d));
            Add(_GCOuts, definition.GCOuts, d => new GCOut(eventAggregator, BoardNumber, d));
            Add(_GCIns, definition.GCIns, d => new GCIn(eventAggregator, BoardNumber, d));
            Add(_MPOSBits, definition.MPOSBits, d => new MPOSBit(eventAggregator, BoardNumber, d));
            Add(_AnalogIns, definition.AnalogIns, d => new AnalogIn(eventAggregator, BoardNumber, d));
            Add(_PressureSensors, definition.PressureSensors, d => new PressureSensor(eventAggregator, BoardNumber, d));
            Add(_VoltageSensors, definition.VoltageSensors, d => new VoltageSensor(eventAggregator, BoardNumber, d));
            Add(_AnalogOuts, definition.AnalogOuts, d => new AnalogOut(eventAggregator, BoardNumber, d));
            Add(_MultiPositionValves, definition.MultiPositionValves, d => new MultiPositionValve(eventAggregator, BoardNumber, d));
        }

        /// <summary>
        /// Adds one component per definition; a repeated name keeps the first one.
        /// </summary>
        private void Add<T>(List<T> list, IEnumerable<ComponentDefinition> definitions, Func<ComponentDefinition, T> create) where T : IPhysicalComponent
        {
            foreach (var definition in definitions)
            {
                // A definition with no name is skipped entirely; duplicate names are checked
                // across all kinds through the shared index.
                if (string.IsNullOrEmpty(definition.Name) || _Components.ContainsKey(definition.Name))
                    continue;
                var component = create(definition);
                _Components.Add(definition.Name, component);
                list.Add(component);
            }
        }

        private T Get<T>(string name) where T : class
        {
            // Returns before the lookup, which would throw on a null dictionary key.
            if (name == null)
                return null;
            if (_Links.TryGetValue(name, out var linkedName))
                name = linkedName;
            _Components.TryGetValue(name, out var component);
            // The as cast gives null for a wrong kind instead of throwing; T can also be an
            // interface, as in RefreshComponent.
            return component as T;
        }

        private IEnumerable<ICalibration<double>> GetCalibratedComponents()
        {
            // Built fresh on each call from the current lists, in the order zones, analog inputs,
            // pressure sensors, voltage sensors.
            return _TemperatureZones.Cast<ICalibration<double>>().Concat(_AnalogIns).Concat(_PressureSensors).Concat(_VoltageSensors);
        }

        private string GetCalibrationFilePath()
        {
            // A null path becomes empty, so the file is looked up relative to the working
            // directory. Example: board 7 with path "Cal" gives "Cal\Unicard7.Calibration".
            return Path.Combine(MapBase?.CalibrationPath ?? string.Empty, $"Unicard{BoardNumber}.Calibration");
        }

        private void LoadCalibrationData()
        {
            try
            {
                // With no file, the components keep the defaults built from the board definition.
                if (!File.Exists(GetCalibrationFilePath()))
                    return;
                CalibrationFile file;
                using (var stream = File.OpenRead(GetCalibrationFilePath()))
                    file = (CalibrationFile)new XmlSerializer(typeof(CalibrationFile)).Deserialize(stream);
                foreach (var item in file.Items)
                {
                    // Matched by Name, taking the first hit; each lookup rescans all four lists.
                    var component = GetCalibratedComponents().FirstOrDefault(x => x.Name == item.Name);
                    if (component == null)
                        continue;
                    // Gain and Zero are always overwritten; DisplayName only when the item has
                    // one, so a missing name keeps the current one.
                    component.Gain.SetValue(item.Gain);
                    component.Zero.SetValue(item.Zero);
                    if (item.DisplayName != null)
                        component.DisplayName.SetValue(item.DisplayName);
                }
            }
            catch (Exception e)
            {
                // A file that fails part way leaves the earlier items applied and the later ones
                // at their defaults.
                DebugLog.WriteToLog(_LogDirectory, e, $"Unicard{BoardNumber}");
            }
        }
        #endregion
    }
}
