// Stand-in for Prism (Prism.Events.EventBase): not served by the package registry.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Holds the subscriptions of one event and delivers payloads to them.
    /// </summary>
    public abstract class EventBase
    {
        /*FIELDS*****************************************************************************/
        private readonly List<Subscription> _Subscriptions = new List<Subscription>();

        /*PROPERTIES*************************************************************************/
        /// <summary>
        /// Context UIThread subscribers are posted to; null runs them on the publisher's thread.
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        /*METHODS****************************************************************************/
        public void Unsubscribe(SubscriptionToken token)
        {
            InternalUnsubscribe(s => s.Token == token);
        }

        /// <summary>
        /// Adds a subscription and returns its token.
        /// </summary>
        protected SubscriptionToken InternalSubscribe(Subscription subscription)
        {
            lock (_Subscriptions) _Subscriptions.Add(subscription);
            return subscription.Token;
        }

        /// <summary>
        /// Removes the subscriptions the predicate matches.
        /// </summary>
        protected void InternalUnsubscribe(Predicate<Subscription> match)
        {
            lock (_Subscriptions) _Subscriptions.RemoveAll(match);
        }

        /// <summary>
        /// Delivers the arguments to every live subscription, dropping those whose subscriber has
        /// been collected. The list is copied first, so subscribers may (un)subscribe meanwhile.
        /// </summary>
        protected void InternalPublish(params object[] arguments)
        {
            List<Subscription> live = new List<Subscription>();
            lock (_Subscriptions)
            {
                _Subscriptions.RemoveAll(s => !s.IsAlive);
                live.AddRange(_Subscriptions);
            }
            foreach (Subscription subscription in live) subscription.Deliver(arguments, SynchronizationContext);
        }

        /*NESTED TYPES***********************************************************************/
        /// <summary>
        /// One subscriber: its action (held weakly unless kept alive), filter and thread.
        /// </summary>
        protected sealed class Subscription
        {
            private readonly Delegate _Strong;
            private readonly WeakReference _Target;
            private readonly MethodInfo _Method;
            private readonly Type _DelegateType;
            private readonly Delegate _Filter;
            private readonly ThreadOption _ThreadOption;

            public Subscription(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Delegate filter, Action<SubscriptionToken> unsubscribe)
            {
                if (action == null) throw new ArgumentNullException(nameof(action));
                if (keepSubscriberReferenceAlive || action.Target == null) _Strong = action;
                else
                {
                    _Target = new WeakReference(action.Target);
                    _Method = action.Method;
                    _DelegateType = action.GetType();
                }
                _Filter = filter;
                _ThreadOption = threadOption;
                Token = new SubscriptionToken(unsubscribe);
            }

            public SubscriptionToken Token { get; }

            public bool IsAlive => _Strong != null || _Target.IsAlive;

            /// <summary>
            /// True when this subscription calls the same method on the same target.
            /// </summary>
            public bool Matches(Delegate action)
            {
                if (action == null) return false;
                object target = _Strong != null ? _Strong.Target : _Target.Target;
                MethodInfo method = _Strong != null ? _Strong.Method : _Method;
                return ReferenceEquals(target, action.Target) && method == action.Method;
            }

            public void Deliver(object[] arguments, SynchronizationContext context)
            {
                Delegate action = GetAction();
                if (action == null) return;
                if (_Filter != null && !(bool)_Filter.DynamicInvoke(arguments)) return;
                switch (_ThreadOption)
                {
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => Invoke(action, arguments));
                        break;
                    case ThreadOption.UIThread when context != null && context != SynchronizationContext.Current:
                        context.Post(_ => Invoke(action, arguments), null);
                        break;
                    default:
                        Invoke(action, arguments);
                        break;
                }
            }

            private Delegate GetAction()
            {
                if (_Strong != null) return _Strong;
                object target = _Target.Target;
                return target == null ? null : Delegate.CreateDelegate(_DelegateType, target, _Method);
            }

            private static void Invoke(Delegate action, object[] arguments)
            {
                try
                {
                    action.DynamicInvoke(arguments);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
        }
    }
}
