using Belrador.Ftdi;
using Belrador.MVVM.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// The override settings: the items the map describes, whose switch and comports are loaded
    /// from and saved to the default file. The map gives the structure; the file only the values.
    /// </summary>
    public abstract class OverrideViewModelBase : BindableBase
    {
        #region Constructors

        /// <summary>
        /// Builds the items from the map, then lets the subclass name the default file.
        /// </summary>
        protected OverrideViewModelBase(OverrideMapBase map)
        {
            Layout = map.Layout;
            Items = map.Select(q => new OverrideItem(q)).ToList();
            SaveDefaultCommand = new BelradorCommand(SaveDefaultExecute);

            SetFileExtensionAndFolderPath();
        }

        #endregion

        #region Properties

        public OverrideLayout Layout { get; }

        /// <summary>
        /// The root items, in the order the map added them.
        /// </summary>
        public List<OverrideItem> Items { get; }

        public string DefaultExtension { get; protected set; }

        public string DefaultSelectedExportFormat { get; protected set; }

        public string DefaultFolder { get; protected set; }

        public BelradorCommand SaveDefaultCommand { get; }

        /// <summary>
        /// The root item with this key; throws KeyNotFoundException when the map has none.
        /// </summary>
        public OverrideItem this[string key]
            => Items.FirstOrDefault(q => q.Key == key) ?? throw new KeyNotFoundException($"No override item has the key {key}");

        /// <summary>
        /// The child of root item key that is reached through channel.
        /// </summary>
        public OverrideItem this[string key, FtdiChannel channel]
            => this[key].Children.FirstOrDefault(q => q.Channel == channel) ?? throw new KeyNotFoundException($"Override item {key} has no child on {channel}");

        private string DefaultFilePath => Path.Combine(DefaultFolder ?? string.Empty, "Default." + DefaultExtension);

        #endregion

        #region Methods

        /// <summary>
        /// Without a default file the items keep their values. The whole file is read before any
        /// value is taken, so a file that cannot be read changes nothing and goes to
        /// OnLoadDefaultFileException.
        /// </summary>
        public void LoadDefaultFile()
        {
            try
            {
                if (!File.Exists(DefaultFilePath)) return;

                List<OverrideFileItem> fileItems;
                using (var stream = File.OpenRead(DefaultFilePath))
                    fileItems = (List<OverrideFileItem>)new XmlSerializer(typeof(List<OverrideFileItem>)).Deserialize(stream);

                foreach (var item in GetAllItems())
                {
                    var fileItem = fileItems.FirstOrDefault(q => q.Key == item.Key && q.Channel == item.Channel);
                    if (fileItem == null) continue;

                    item.IsOverrideEnabled = fileItem.IsOverrideEnabled;
                    item.Comport = fileItem.Comport;
                }
            }
            catch (Exception ex)
            {
                OnLoadDefaultFileException(ex);
            }
        }

        /// <summary>
        /// Writes every item, roots and children, to the default file, creating its folder.
        /// </summary>
        public void SaveToDefaultFile()
        {
            var fileItems = GetAllItems()
                .Select(q => new OverrideFileItem { Key = q.Key, Channel = q.Channel, IsOverrideEnabled = q.IsOverrideEnabled, Comport = q.Comport })
                .ToList();

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DefaultFilePath)));

            using (var stream = File.Create(DefaultFilePath))
                new XmlSerializer(typeof(List<OverrideFileItem>)).Serialize(stream, fileItems);
        }

        /// <summary>
        /// Called with whatever stopped LoadDefaultFile; does nothing unless overridden.
        /// </summary>
        public virtual void OnLoadDefaultFileException(Exception ex)
        {
        }

        /// <summary>
        /// Sets DefaultExtension, DefaultSelectedExportFormat and DefaultFolder; runs in the
        /// constructor.
        /// </summary>
        protected abstract void SetFileExtensionAndFolderPath();

        private IEnumerable<OverrideItem> GetAllItems()
            => Items.SelectMany(q => new[] { q }.Concat(q.Children));

        /// <summary>
        /// A failed save is written to the debug output, so the command never throws to the view.
        /// </summary>
        private void SaveDefaultExecute(object obj)
        {
            try
            {
                SaveToDefaultFile();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        #endregion
    }
}
