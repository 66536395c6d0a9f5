/*
 * Drives the sequence screen. It holds a model of 50 default rows, lets the user pick a method
 * file for the selected editable rows, and exports the sequence as a rendered report. It fills in
 * the base class's hooks for new, blank, reset, pasted and incremented rows. A change to a row's
 * MethodName calls AutoSetStatus, so choosing or clearing a method moves the row between Blank and
 * Queued. The parameterless constructor builds sample rows for the designer. The event aggregator
 * constructor does the real setup, including folders, file extensions and commands.
 */
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Sequence.ViewModels;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.MVVM.Commands;
using Ralsavel.Controls;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System.Windows.Forms;

namespace Ralsavel.Modules.Sequence
{
    class SequenceViewModel : SequenceViewModelBase<SequenceModel, SequenceCollection, SequenceItem>
    {
        #region Private Members
        private readonly IEventAggregator _EventAggregator;
        #endregion

        #region Public Members
        /// <summary>
        /// Position values above this number are shifted down by it before the next position is
        /// computed.
        /// </summary>
        public const byte TWOPOS_INDEX_ADJUSTMENT = 16;
        #endregion

        #region Commands
        public BelradorCommand ExportCommand { get; private set; }
        public BelradorCommand MethodNameCommand { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Used by the designer; no commands or folders are set up.
        /// </summary>
        public SequenceViewModel()
        {
            InitializeForDesignTime();
        }

        internal SequenceViewModel(IEventAggregator eventAggregator)
        {
            // At design time this returns before the aggregator, model and commands are set,
            // leaving the commands null.
            if (this.IsDesignTime) return;

            _EventAggregator = eventAggregator;
            Initialize();
        }
        #endregion

        #region Initialization
        private void Initialize()
        {
            DefaultExtension = FileExtensions.SEQUENCE_EXTENSION;
            DefaultSelectedExportFormat = FileExtensions.SEQUENCE_EXTENSION;
            DefaultFolder = Paths.Current.Sequences;
            Model = new SequenceModel();
            AddDefaultSequenceItems();

            MethodNameCommand = new BelradorCommand(MethodNameExecute, true);
            ExportCommand = new BelradorCommand(ExportExecute, true);
        }

        private void InitializeForDesignTime()
        {
            Model = new SequenceModel();
            AddDefaultSequenceItems();
            // The first row shows as running and the third as disabled, so the designer shows the
            // row styles. Index 2 is safe because 50 rows were just added.
            Collection.First().Status = SequenceStatus.Running;
            Collection[2].IsEnabled = false;
        }
        #endregion

        #region Export Commands

        private void ExportExecute(object parameter)
        {
            // The command parameter's text is the export format, such as "pdf" or "xls".
            InstanceReportSource report = GenerateReport();
            Save(parameter.ToString(), report);
        }

        private InstanceReportSource GenerateReport()
        {
            InstanceReportSource reportSource = new InstanceReportSource();
            SequenceReport report = new SequenceReport();
            // The twelve-digit year-to-minute stamp becomes the report's document name and,
            // through the rendered result, the suggested file name.
            report.DocumentName = DateTime.Now.ToString("yyyyMMddHHmm");
            // The report reads a shallow clone of the model through its "obj" data source
            // parameter.
            report.objectDataSource1.Parameters["obj"].Value = Model.ShallowClone();
            reportSource.ReportDocument = report;
            return reportSource;
        }

        private void Save(String extension, InstanceReportSource report)
        {
            string lowerExtension = extension.ToLower();
            ReportProcessor reportProcessor = new ReportProcessor();
            // The renderer takes the format name in upper case, so "pdf" is passed as "PDF".
            RenderingResult result = reportProcessor.RenderReport(lowerExtension.ToUpper(), report, null);

            var saveFileDialog = new SaveFileDialog() { DefaultExt = string.Format("*.{0}", lowerExtension) };

            if (lowerExtension == "pdf")
                saveFileDialog.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", lowerExtension);
            if (lowerExtension == "xls")
                saveFileDialog.Filter = string.Format("Excel Document (*.{0})|*.{0}", lowerExtension);
            else
                saveFileDialog.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", lowerExtension);

            // The suggested name joins the rendered document name and the extension the renderer
            // reports.
            saveFileDialog.FileName = string.Format("{0}.{1}", result.DocumentName, result.Extension);
            saveFileDialog.InitialDirectory = DefaultFolder;

            // The bytes are written only if the user confirms. The writer closes the stream the
            // dialog opened.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (var writer = new System.IO.BinaryWriter(saveFileDialog.OpenFile()))
                {
                    writer.Write(result.DocumentBytes);
                }
            }
        }

        #endregion

        #region Methods Commands

        /// <summary>
        /// Asks for a method file and assigns it to every selected row whose status is Blank,
        /// Queued or Repeat; running and other rows keep their method.
        /// </summary>
        private void MethodNameExecute(object obj)
        {
            var openFileDialog = new OpenFileDialog()
            {
                DefaultExt = FileExtensions.METHOD_EXTENSION,
                Filter = BuildDialogFilter(),
                FilterIndex = 1,
                InitialDirectory = Paths.Current.Methods,
                ShowHelp = false
            };

            string fileName = string.Empty;
            string safeFilename = string.Empty;

            // A cancelled dialog leaves the selected rows and their methods as they were.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The full path becomes MethodName and the bare file name becomes ShortMethodName.
                fileName = openFileDialog.FileName;
                safeFilename = openFileDialog.SafeFileName;
            }
            else return;

            foreach (var item in SelectedItems)
            {
                if (item.GetIsBlankQueuedOrRepeat())
                {
                    item.MethodName = fileName;
                    item.ShortMethodName = safeFilename;
                }
            }
        }

        private string BuildDialogFilter()
        {
            // For an extension "ext" the result is "ext (*.ext)|*.ext|All files (*.*)|*.*", so the
            // method filter is the first entry that FilterIndex 1 selects.
            string methodExtension = string.Format("{0} (*.{1})|*.{1}", FileExtensions.METHOD_EXTENSION, FileExtensions.METHOD_EXTENSION);
            return methodExtension + "|All files (*.*)|*.*";
        }

        #endregion

        #region Base Override Methods

        protected override SequenceItem BlankItemModel()
        {
            // A new row starts Blank and enabled, with no method.
            return new SequenceItem() { Status = SequenceStatus.Blank, IsEnabled = true };
        }

        /// <summary>
        /// First copies the cached row, then replaces its position with the next one after it. A
        /// copied position of None is kept as it is.
        /// </summary>
        protected override void IncrementItem(SequenceItem item, int count)
        {
            PasteItem(item);

            if (item.Position.Equals(E7032Positions.None)) return;

            // The position is read from the first cached row, as its numeric enum value.
            int nextRowValue = (int)CachedItems[0].Position;

            if (nextRowValue <= TWOPOS_INDEX_ADJUSTMENT)
            {
                // Enum.Parse accepts the returned text as either a member name or a numeric value.
                string nextPosition = DetermineNextPosition(count, nextRowValue, TWOPOS_INDEX_ADJUSTMENT);
                item.Position = (E7032Positions)Enum.Parse(typeof(E7032Positions), nextPosition);
            }
            else if (nextRowValue >= TWOPOS_INDEX_ADJUSTMENT + 1)
            {
                // The value is brought back into the lower range before the computation and
                // shifted up again after it. For example, a cached value of 20 is handled as 4,
                // and the result has 16 added back.
                int nextPositionValue = DetermineNextPositionAsByte(count, nextRowValue - TWOPOS_INDEX_ADJUSTMENT, TWOPOS_INDEX_ADJUSTMENT) + TWOPOS_INDEX_ADJUSTMENT;
                item.Position = (E7032Positions)Enum.Parse(typeof(E7032Positions), nextPositionValue.ToString());
            }
        }

        protected override void NewExecute(object arg)
        {
            // Clearing first keeps the default names at "1" through "50" instead of adding a
            // second set.
            Model.Collection.Clear();
            AddDefaultSequenceItems();
        }

        private void AddDefaultSequenceItems()
        {
            // default to 50 on the 7032 as the user can configure it right away as clicking ok to the new sequence action.
            Model.Collection.AddSequenceItem(50);
        }

        protected override void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

        }

        protected override void OnCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SequenceItem item = sender as SequenceItem;

            if (item != null)
            {
                // Only a method name change alters status; other row property changes are ignored
                // here.
                if (e.PropertyName == "MethodName")
                    item.AutoSetStatus();
            }
        }

        protected override void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Copies the first cached row and re-enables it with no error. Status is forced to Queued
        /// only when the cached row has a method.
        /// </summary>
        protected override void PasteItem(SequenceItem item)
        {
            SequenceItem cachedItem = CachedItems[0];
            item.ID = cachedItem.ID;
            item.SequenceID = cachedItem.SequenceID;
            item.Name = cachedItem.Name;
            item.MethodName = cachedItem.MethodName;
            item.ShortMethodName = cachedItem.ShortMethodName;
            item.Position = cachedItem.Position;
            item.AmountInj = cachedItem.AmountInj;
            item.Warnings = cachedItem.Warnings;

            // A copied row without a method keeps the status it already had.
            if (!string.IsNullOrEmpty(cachedItem.MethodName))
                item.Status = SequenceStatus.Queued;

            item.IsEnabled = true;
            item.Error = string.Empty;
        }

        /// <summary>
        /// A Blank row also loses its method name, while Queued and Repeat rows keep theirs. Every
        /// reset row has its injection time cleared, which also refreshes InjectTimeString.
        /// </summary>
        protected override void ResetItem(SequenceItem item)
        {
            if (item.Status == SequenceStatus.Blank)
                item.MethodName = string.Empty;

            item.InjectTime = null;
        }

        protected override void SetModelDefaultValues()
        {
            // Creates a model if none exists, then replaces its rows with the 50 defaults.
            if (Model == null)
                Model = new SequenceModel();

            Model.Collection.Clear();
            AddDefaultSequenceItems();
        }

        #endregion
    }
}
