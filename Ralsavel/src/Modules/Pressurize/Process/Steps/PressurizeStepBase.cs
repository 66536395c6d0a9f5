using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Models;
using Ralsavel.Modules.Pressurize.Process.Parameters;

namespace Ralsavel.Modules.Pressurize.Process.Steps
{
    /// <summary>
    /// Represents an abstract step in the internal process methods
    /// </summary>
    abstract class PressurizeStepBase : StepBase<PressurizeParameters>
    {
        #region Fields

        /// <summary>
        /// Settle time in seconds shared by both stabilization stages of S02_Pressurize.
        /// </summary>
        internal const double STABILIZATION_DURATION_SECS = 10d;

        /// <summary>
        /// Set by RecordInitialPsia; S02_Pressurize.Start clears it so a baseline is taken once per
        /// pressurize step.
        /// </summary>
        internal bool _IsInitialPsiaRecorded;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor for PressurizeStepBase
        /// </summary>
        /// <param name="core">Instance of container representing Instruments for this automation</param>
        /// <param name="parameters">Instance of container representing the method step for the internal process</param>
        /// <param name="id">Identifier of the step</param>
        internal PressurizeStepBase(CoreBase core, PressurizeParameters parameters, string id) : base(core, parameters, id)
        {
        }

        #endregion Constructors
    }
}
