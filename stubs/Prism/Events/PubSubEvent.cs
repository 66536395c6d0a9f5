// Stand-in for Prism (Prism.Events.PubSubEvent<TPayload>): not served by the package registry.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event carrying one payload. By default subscribers run on the publisher's thread, inside
    /// Publish, and are held weakly (a collected subscriber is dropped).
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        /*METHODS****************************************************************************/
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// Subscribes; the action runs only for payloads the filter accepts (all when it is null).
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            return InternalSubscribe(new Subscription(action, threadOption, keepSubscriberReferenceAlive, filter, Unsubscribe));
        }

        /// <summary>
        /// Removes the subscriptions of the same method on the same target.
        /// </summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(s => s.Matches(subscriber));
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }
    }
}
