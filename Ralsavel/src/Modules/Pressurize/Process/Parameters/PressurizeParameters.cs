using Belrador.Common.Modules.Process;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Modules.Configuration;

namespace Ralsavel.Modules.Pressurize.Process.Parameters
{
    /// <summary>
    /// Contains parameters for a step in the internal process method
    /// </summary>
    sealed class PressurizeParameters : ParametersBase<PressurizeViewModel>
    {
        #region Constructors

        /// <summary>
        /// Default constructor for PressurizeParameters
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="processStatusPublisher"></param>
        internal PressurizeParameters(IConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher)
        {
            // None means no button detected yet; S01_WaitForButton sets it and the process resets
            // it after each pass.
            PressurizeType = PressurizeTypes.None;
        }

        #endregion Constructors

        public PressurizeTypes PressurizeType { get; set; }
    }
}
