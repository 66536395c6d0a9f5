// Stand-in for Prism (Prism.Events.SubscriptionToken): not served by the package registry.
using System;

namespace Prism.Events
{
    /// <summary>
    /// Identifies one subscription to an event; disposing it unsubscribes.
    /// </summary>
    public sealed class SubscriptionToken : IDisposable
    {
        /*FIELDS*****************************************************************************/
        private Action<SubscriptionToken> _Unsubscribe;

        /*CONSTRUCTORS***********************************************************************/
        public SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            _Unsubscribe = unsubscribe;
        }

        /*METHODS****************************************************************************/
        /// <summary>
        /// Removes the subscription from its event; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            _Unsubscribe?.Invoke(this);
            _Unsubscribe = null;
        }
    }
}
