/*
 * Models one row of a run sequence: a sampler position, the chosen method as full and short name,
 * an injection amount and the time of injection. Values are stored through the base class's
 * SetProperty. The constructor sets an empty method name and subscribes the row to its own
 * PropertyChanged event; Dispose removes that subscription, and a flag makes repeat calls to
 * Dispose do nothing.
 */
using Belrador.Common.Modules.Sequence.Models;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Ralsavel.Modules.Sequence
{
    [Serializable()]
    public class SequenceItem: SequenceItemBase, IDisposable
    {
        private bool _Disposed;

        private E7032Positions _Position;

        private string _MethodName;
        private string _ShortMethodName;

        private double _AmountInj;
        /// <summary>
        /// Null until an injection time is recorded.
        /// </summary>
        private DateTime? _InjectTime;

        public SequenceItem() : base() { 
            Initialize();
        }
        
        public E7032Positions Position
        {
            get { return _Position; }
            set { SetProperty(ref _Position, value); }
        }

        /// <summary>
        /// Read-only text computed from Position on each read; it has no backing field of its own.
        /// </summary>
        public string PositionDisplay
        {
            get { return E7032PositionsConverter.GetDisplayName(Position); }
        }

        public string MethodName
        {
            get
            {
                return _MethodName;
            }
            set
            {
                SetProperty(ref _MethodName, value);
            }
        }
        public string ShortMethodName
        {
            get
            {
                return _ShortMethodName;
            }
            set
            {
                SetProperty(ref _ShortMethodName, value);
            }
        }

        /// <summary>
        /// Not written to XML, because it is derived from InjectTime.
        /// </summary>
        [XmlIgnore()]
        public string InjectTimeString
        {
            get
            {
                // A missing time displays as an empty string rather than throwing.
                if (!InjectTime.HasValue)
                {
                    return "";
                }
                return InjectTime.ToString();
            }
        }

        public double AmountInj { get { return 1; } set { SetProperty(ref _AmountInj, value); } }
        public DateTime? InjectTime { get { return _InjectTime; } set { SetProperty(ref _InjectTime, value);
                // The derived string has no setter, so its change is announced here each time
                // InjectTime is set.
                RaisePropertyChanged("InjectTimeString");
            } }

        /// <summary>
        /// Defaults are applied before the handler is attached.
        /// </summary>
        private void Initialize()
        {
            SetDefaultValues();
            SubscribeToEvents();
        }

        #region Events

        private void SubscribeToEvents()
        {
            this.PropertyChanged += SequenceItem_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            this.PropertyChanged -= SequenceItem_PropertyChanged;
        }

        /// <summary>
        /// Only deselection matters: when IsSelected becomes false, a Position change is announced
        /// so bindings read the position again.
        /// </summary>
        private void SequenceItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                if (!this.IsSelected)
                    RaisePropertyChanged("Position");
            }
        }

        private void SetDefaultValues()
        {
            MethodName = string.Empty;
        }

        internal bool IsBlank()
        {
            return Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Blank;
        }

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose unsubscribes; after the first call the flag makes any further
        /// call return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
                this.UnsubscribeFromEvents();

            _Disposed = true;
        }

        #endregion
    }
}
