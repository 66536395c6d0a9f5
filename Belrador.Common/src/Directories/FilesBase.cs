using System.IO;
using System.Resources;

namespace Belrador.Common.Directories
{
    /// <summary>
    /// Installs files whose contents are string resources of the subclass's assembly into the
    /// folders of its paths. The folders must exist (PathsBase.CreateDirectories).
    /// </summary>
    public abstract class FilesBase<TPaths> where TPaths : PathsBase
    {
        #region Fields

        private readonly TPaths _Paths;

        #endregion Fields

        #region Constructors

        protected FilesBase(TPaths paths)
        {
            _Paths = paths;
        }

        #endregion Constructors

        #region Properties

        protected abstract ResourceManager ResourceManager { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the string resource of that name to {Calibration}{name}.xml, the board
        /// definition the Unicard of that name reads. An existing file is kept, so a definition
        /// edited on the instrument survives a restart.
        /// </summary>
        protected void InstallUnicard(string name)
        {
            var file = Path.Combine(_Paths.Calibration, $"{name}.xml");

            if (!File.Exists(file))
                File.WriteAllText(file, ResourceManager.GetString(name));
        }

        #endregion Methods
    }
}
