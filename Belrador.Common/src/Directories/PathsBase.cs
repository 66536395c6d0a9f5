using System.IO;

namespace Belrador.Common.Directories
{
    /// <summary>
    /// The folder tree of an application under the install disk the subclass gives:
    /// Data = {installDisk}Belrador\Data\, and Configuration, Calibration, Methods, Sequences and
    /// Logs below ApplicationData (Data itself unless a subclass overrides it). Every path ends
    /// with a directory separator, so a file name can be appended directly.
    /// </summary>
    public abstract class PathsBase
    {
        #region Fields

        private readonly string _InstallDisk;

        #endregion Fields

        #region Constructors

        protected PathsBase(string installDisk)
        {
            _InstallDisk = installDisk;
        }

        #endregion Constructors

        #region Properties

        public string Data => Combine(_InstallDisk, @"Belrador\Data\");

        public virtual string ApplicationData => Data;

        public string Configuration => Combine(ApplicationData, @"Configuration\");

        public string Calibration => Combine(ApplicationData, @"Calibration\");

        public string Methods => Combine(ApplicationData, @"Methods\");

        public string Sequences => Combine(ApplicationData, @"Sequences\");

        public string Logs => Combine(ApplicationData, @"Logs\");

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates every folder of the tree; folders that exist already are left as they are.
        /// </summary>
        public virtual void CreateDirectories()
        {
            CreateDirectory(Data);
            CreateDirectory(ApplicationData);
            CreateDirectory(Configuration);
            CreateDirectory(Calibration);
            CreateDirectory(Methods);
            CreateDirectory(Sequences);
            CreateDirectory(Logs);
        }

        /// <summary>
        /// Joins a folder and a subfolder written with '\' and gives the result with the
        /// platform's separator and a trailing separator.
        /// </summary>
        protected static string Combine(string path, string subFolder)
        {
            var combined = Path.Combine(path, subFolder).Replace('\\', Path.DirectorySeparatorChar);

            return combined.EndsWith(Path.DirectorySeparatorChar.ToString()) ? combined : combined + Path.DirectorySeparatorChar;
        }

        protected void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        #endregion Methods
    }
}
