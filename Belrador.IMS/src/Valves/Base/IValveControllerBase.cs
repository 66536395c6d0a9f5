/*
 * Declares stepping a valve by a long step count and reading its status text.
 */
namespace Belrador.IMS.Valves.Base
{
    public interface IValveControllerBase
    {
        #region Methods

        void MoveValveXSteps(long steps);

        #endregion Methods

        #region Properties

        string StatusMessage { get; }

        #endregion Properties
    }
}
