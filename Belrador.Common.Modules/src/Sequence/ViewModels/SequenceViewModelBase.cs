using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Sequence.Models;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.ViewModels.Base;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Belrador.Common.Modules.Sequence.ViewModels
{
    /// <summary>
    /// The rows of a sequence and the commands that edit them. Copy and Cut keep copies of the
    /// selected rows; Paste and Fill and Increment write them onto the selected rows through the
    /// subclass hooks. Changes of the model, of the rows collection and of each row reach the
    /// On* hooks. While a run is in progress the editing commands cannot run.
    /// </summary>
    public abstract class SequenceViewModelBase<TModel, TCollection, TItem> : IOViewModelBase<TModel>
        where TModel : CollectionModelBase<TCollection, TItem>, IFileModel<TModel>, new()
        where TCollection : CollectionBase<TItem>, new()
        where TItem : SequenceItemBase, new()
    {
        #region Private Fields

        private readonly List<TItem> _CachedItems = new List<TItem>();

        private TCollection _Collection;

        private readonly List<TItem> _HookedItems = new List<TItem>();

        private volatile bool _IsRunInProgress;

        private TModel _Model;

        #endregion Private Fields

        #region Protected Constructors

        protected SequenceViewModelBase() : base()
        {
            NewCommand = new BelradorCommand(NewExecute, CanEdit);
            CutCommand = new BelradorCommand(CutExecute, CanEdit);
            CopyCommand = new BelradorCommand(CopyExecute, CanEdit);
            PasteCommand = new BelradorCommand(PasteExecute, CanPaste);
            FillAndIncrementCommand = new BelradorCommand(FillAndIncrementExecute, CanPaste);
            AppendCommand = new BelradorCommand(AppendExecute, CanEdit);
            InsertCommand = new BelradorCommand(InsertExecute, CanEdit);
            DeleteCommand = new BelradorCommand(DeleteExecute, CanEdit);
            AdvanceBlankCommand = new BelradorCommand(AdvanceBlankExecute, CanEdit);
            AdvanceQueCommand = new BelradorCommand(AdvanceQueExecute, CanEdit);
            AdvanceRepeatCommand = new BelradorCommand(AdvanceRepeatExecute, CanEdit);
        }

        #endregion Protected Constructors

        #region Public Properties

        public BelradorCommand AdvanceBlankCommand { get; }

        public BelradorCommand AdvanceQueCommand { get; }

        public BelradorCommand AdvanceRepeatCommand { get; }

        public BelradorCommand AppendCommand { get; }

        /// <summary>
        /// The model's rows; null until a model is set.
        /// </summary>
        public TCollection Collection
        {
            get { return _Model?.Collection; }
        }

        public BelradorCommand CopyCommand { get; }

        public BelradorCommand CutCommand { get; }

        public BelradorCommand DeleteCommand { get; }

        public BelradorCommand FillAndIncrementCommand { get; }

        public BelradorCommand InsertCommand { get; }

        /// <summary>
        /// Set by the sequence run, from its own thread, for as long as it runs.
        /// </summary>
        public bool IsRunInProgress
        {
            get { return _IsRunInProgress; }
            set
            {
                if (_IsRunInProgress == value) return;
                _IsRunInProgress = value;
                RaisePropertyChanged();
                RaiseCommandsCanExecuteChanged();
            }
        }

        public BelradorCommand NewCommand { get; }

        public BelradorCommand PasteCommand { get; }

        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Copies of the rows last cut or copied, in grid order.
        /// </summary>
        protected IList<TItem> CachedItems
        {
            get { return _CachedItems; }
        }

        /// <summary>
        /// Setting the model moves the change handlers from the old model, its rows collection and
        /// rows to the new ones.
        /// </summary>
        protected override TModel Model
        {
            get { return _Model; }
            set
            {
                if (ReferenceEquals(_Model, value)) return;
                if (_Model != null) _Model.PropertyChanged -= Model_PropertyChanged;
                _Model = value;
                if (_Model != null) _Model.PropertyChanged += Model_PropertyChanged;
                HookCollection();
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(Collection));
            }
        }

        /// <summary>
        /// The selected rows in grid order.
        /// </summary>
        protected IEnumerable<TItem> SelectedItems
        {
            get { return Collection?.Where(q => q.IsSelected).ToList() ?? new List<TItem>(); }
        }

        #endregion Protected Properties

        #region Public Methods

        /// <summary>
        /// The first row in grid order that is queued or queued to repeat, whether enabled or not;
        /// null when there is none.
        /// </summary>
        public TItem GetFirstQueuedOrRepeatItem()
        {
            return Collection?.FirstOrDefault(q => GetIsQueuedOrRepeat(q));
        }

        public bool GetHasQueuedOrRepeatItems()
        {
            return Collection?.Any(q => GetIsQueuedOrRepeat(q)) ?? false;
        }

        #endregion Public Methods

        #region Protected Abstract Methods

        /// <summary>
        /// A new empty row for Append and Insert.
        /// </summary>
        protected abstract TItem BlankItemModel();

        /// <summary>
        /// Fills the row from the cached row, advanced count steps.
        /// </summary>
        protected abstract void IncrementItem(TItem item, int count);

        protected abstract void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

        protected abstract void OnCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e);

        protected abstract void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Fills the row from the cached row.
        /// </summary>
        protected abstract void PasteItem(TItem item);

        /// <summary>
        /// Clears what a row set back to Blank, or cut, must lose.
        /// </summary>
        protected abstract void ResetItem(TItem item);

        #endregion Protected Abstract Methods

        #region Protected Methods

        /// <summary>
        /// The position count steps on from current, wrapping within 1 to max, as a number in
        /// text. Example: count 2 from 15 with max 16 gives "1".
        /// </summary>
        protected string DetermineNextPosition(int count, int current, byte max)
        {
            return DetermineNextPositionAsByte(count, current, max).ToString();
        }

        protected byte DetermineNextPositionAsByte(int count, int current, byte max)
        {
            if (max == 0) return 0;

            int next = (current - 1 + count) % max;
            if (next < 0) next += max;
            return (byte)(next + 1);
        }

        /// <summary>
        /// The default starts from the model's default values.
        /// </summary>
        protected virtual void NewExecute(object arg)
        {
            SetModelDefaultValues();
        }

        #endregion Protected Methods

        #region Private Methods

        private void AdvanceBlankExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                SetStatus(item, SequenceStatus.Blank);
                ResetItem(item);
            }
        }

        private void AdvanceQueExecute(object arg)
        {
            foreach (var item in SelectedItems) SetStatus(item, SequenceStatus.Queued);
        }

        private void AdvanceRepeatExecute(object arg)
        {
            foreach (var item in SelectedItems) SetStatus(item, SequenceStatus.Repeat);
        }

        private void AppendExecute(object arg)
        {
            Collection?.Add(BlankItemModel());
        }

        private bool CanEdit(object arg)
        {
            return !IsRunInProgress;
        }

        private bool CanPaste(object arg)
        {
            return !IsRunInProgress && _CachedItems.Count > 0;
        }

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HookItems();
            OnCollectionChanged(sender, e);
        }

        private void CopyExecute(object arg)
        {
            CacheSelectedItems();
        }

        /// <summary>
        /// Rows are copied, so later edits of the rows do not change what is pasted.
        /// </summary>
        private void CacheSelectedItems()
        {
            var selectedItems = SelectedItems.ToList();
            if (!selectedItems.Any()) return;

            _CachedItems.Clear();
            _CachedItems.AddRange(selectedItems.Select(q => (TItem)q.ShallowClone()));
            PasteCommand.RaiseCanExecuteChanged();
            FillAndIncrementCommand.RaiseCanExecuteChanged();
        }

        private void CutExecute(object arg)
        {
            CacheSelectedItems();
            AdvanceBlankExecute(arg);
        }

        private void DeleteExecute(object arg)
        {
            foreach (var item in SelectedItems) Collection.Remove(item);
        }

        private void FillAndIncrementExecute(object arg)
        {
            int count = 1;
            foreach (var item in SelectedItems) IncrementItem(item, count++);
        }

        private static bool GetIsQueuedOrRepeat(TItem item)
        {
            return item.Status == SequenceStatus.SequenceItemQueued || item.Status == SequenceStatus.SequenceItemRepeatQueued;
        }

        private void HookCollection()
        {
            if (_Collection != null) _Collection.CollectionChanged -= Collection_CollectionChanged;
            _Collection = Collection;
            if (_Collection != null) _Collection.CollectionChanged += Collection_CollectionChanged;
            HookItems();
        }

        /// <summary>
        /// Every row of the current collection, and only those, carries the row handler.
        /// </summary>
        private void HookItems()
        {
            foreach (var item in _HookedItems) item.PropertyChanged -= Item_PropertyChanged;
            _HookedItems.Clear();

            if (_Collection == null) return;

            foreach (var item in _Collection)
            {
                item.PropertyChanged += Item_PropertyChanged;
                _HookedItems.Add(item);
            }
        }

        /// <summary>
        /// Before the first selected row; at the end when nothing is selected.
        /// </summary>
        private void InsertExecute(object arg)
        {
            if (Collection == null) return;

            var first = SelectedItems.FirstOrDefault();
            if (first == null) Collection.Add(BlankItemModel());
            else Collection.Insert(Collection.IndexOf(first), BlankItemModel());
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionItemPropertyChanged(sender, e);
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Collection))
            {
                HookCollection();
                RaisePropertyChanged(nameof(Collection));
            }
            OnModelPropertyChanged(sender, e);
        }

        private void PasteExecute(object arg)
        {
            foreach (var item in SelectedItems) PasteItem(item);
        }

        private void RaiseCommandsCanExecuteChanged()
        {
            foreach (var command in new[] { NewCommand, CutCommand, CopyCommand, PasteCommand, FillAndIncrementCommand, AppendCommand, InsertCommand, DeleteCommand, AdvanceBlankCommand, AdvanceQueCommand, AdvanceRepeatCommand })
            {
                command.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A row given a new status by hand is active again.
        /// </summary>
        private static void SetStatus(TItem item, SequenceStatus status)
        {
            item.Status = status;
            item.IsEnabled = true;
        }

        #endregion Private Methods
    }
}
