/*
 * Bindable, serializable model of one item in a sequence, holding identity, name, notes, the
 * enabled and selected flags, run times, status, error and warnings. Each setter raises change
 * notification through SetProperty. The time and status setters also call virtual hooks, which
 * refresh the derived display strings. IsSelected is excluded from XML serialization, so it isn't
 * saved with the item.
 */
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.MVVM.Models.Base;
using System;
using System.Xml.Serialization;

namespace Belrador.Common.Modules.Sequence.Models
{
    [Serializable]
    public abstract class SequenceItemBase : CollectionItemBase, ISequenceItem
    {
        #region Private Fields

        private DateTime? _EndTime;

        private string _Error;

        private string _Id;

        private bool _IsEnabled;

        private bool _IsSelected;

        private string _Name;

        private string _Notes;

        private string _SequenceId;

        private DateTime? _StartTime;

        private SequenceStatus _Status;

        private string _Warnings;

        #endregion Private Fields

        #region Public Properties

        public DateTime? EndTime
        {
            get { return _EndTime; }
            set
            {
                SetProperty(ref _EndTime, value, OnEndTimeChanged);
            }
        }

        /// <summary>
        /// TotalRunTime depends on both times, so it is refreshed here and in OnStartTimeChanged.
        /// </summary>
        protected virtual void OnEndTimeChanged()
        {
            RaisePropertyChanged(nameof(EndTimeString));
            RaisePropertyChanged(nameof(TotalRunTime));
        }

        /// <summary>
        /// Empty hook for derived classes, called when IsSelected changes.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
        }

        public string EndTimeString
        {
            get { return EndTime?.ToString() ?? String.Empty; }
        }

        public string Error
        {
            get { return _Error; }
            set
            {
                SetProperty(ref _Error, value);
            }
        }

        public string ID
        {
            get { return _Id; }
            set
            {
                SetProperty(ref _Id, value);
            }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                SetProperty(ref _IsEnabled, value);
            }
        }

        [XmlIgnore]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                SetProperty(ref _IsSelected, value, OnIsSelectedChanged);
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                SetProperty(ref _Name, value);
            }
        }

        public string Notes
        {
            get { return _Notes; }
            set
            {
                SetProperty(ref _Notes, value);
            }
        }

        public string SequenceID
        {
            get { return _SequenceId; }
            set
            {
                SetProperty(ref _SequenceId, value);
            }
        }

        public DateTime? StartTime
        {
            get { return _StartTime; }
            set
            {
                SetProperty(ref _StartTime, value, OnStartTimeChanged);
            }
        }

        /// <summary>
        /// Overrides should call the base method so that StartTimeString and TotalRunTime keep
        /// raising their notifications.
        /// </summary>
        protected virtual void OnStartTimeChanged()
        {
            RaisePropertyChanged(nameof(StartTimeString));
            RaisePropertyChanged(nameof(TotalRunTime));
        }

        /// <summary>
        /// Virtual, unlike EndTimeString, so a derived class can format the start time its own way.
        /// </summary>
        public virtual string StartTimeString
        {
            get { return StartTime?.ToString() ?? String.Empty; }
        }

        public SequenceStatus Status
        {
            get { return _Status; }
            set
            {
                SetProperty(ref _Status, value, OnStatusChanged);
            }
        }

        /// <summary>
        /// Overrides should call the base method so that StatusString stays in step with Status.
        /// </summary>
        protected virtual void OnStatusChanged()
        {
            RaisePropertyChanged(nameof(StatusString));
        }

        /// <summary>
        /// Blank shows as an empty string, and every other status shows its enum name.
        /// </summary>
        public string StatusString => _Status == SequenceStatus.Blank ? String.Empty : _Status.ToString();

        public string TotalRunTime
        {
            get
            {
                // Empty unless both times are set. E.g. a start of 10:00:00 and an end of 10:30:30
                // give 30.5 minutes, formatted as "30.50" with the current culture's separators.
                // An end before the start gives a negative figure.
                if (StartTime.HasValue && EndTime.HasValue)
                {
                    return EndTime.Value.Subtract(StartTime.Value).TotalMinutes.ToString("N2");
                }
                return String.Empty;
            }
        }

        public string Warnings
        {
            get { return _Warnings; }
            set
            {
                SetProperty(ref _Warnings, value);
            }
        }

        #endregion Public Properties

        #region Methods

        public SequenceItemBase ShallowClone()
        {
            // MemberwiseClone copies each field, so the clone shares any referenced objects with
            // the original, while property sets made on either afterwards don't affect the other.
            return (SequenceItemBase)MemberwiseClone();
        }

        public override string ToString()
        {
            // Reads the fields directly, e.g. "ID: 7 Name: Mix"; a null value prints as empty.
            return String.Format("ID: {0} Name: {1}", _Id, _Name);
        }

        #endregion Methods
    }
}
