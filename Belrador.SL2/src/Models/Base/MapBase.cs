namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// The description of one Unicard board: its components, their channels and default
    /// calibrations, and the folder where its calibration is kept.
    /// </summary>
    public abstract class MapBase
    {
        protected MapBase(string calibrationPath)
        {
            CalibrationPath = calibrationPath;
        }

        /// <summary>
        /// The folder of the board's calibration file (also used as a log folder by UnicardController).
        /// </summary>
        public string CalibrationPath { get; }

        /// <summary>
        /// Returns the board's components; throws when the description cannot be read (the
        /// Unicard logs it and builds a board without components).
        /// </summary>
        public abstract BoardDefinition GetBoardDefinition();
    }
}
