/*
 * Generic sub-view-model that stores the latest TValue for one named component. The base class
 * delivers TEvent messages to OnChangeCallBack, which copies e.Value into Value only when
 * e.PropertyName equals Name.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events.Base;
using Prism.Events;
using System;

namespace Belrador.SL2.ViewModels.Base
{
    public class ComponentViewModelBase<TEvent, TEventArgs, TValue> : SubViewModelBase<TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {       
        private TValue _Value;

        public ComponentViewModelBase(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
            : base(eventAggregator)
        {
            this.Key = key;
            this.Name = name;
            this.BoardNumber = boardNumber;
        }

        public byte BoardNumber { get; private set; }
        public string Key { get; private set; }
        public string Name { get; private set; }
        protected TValue Value { get { return _Value; } private set { SetProperty(ref _Value, value); } }



        /// <summary>
        /// Matching uses Name alone. BoardNumber and Key are stored but not compared here, so a
        /// same-named message from any board updates Value.
        /// </summary>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            if (Name == e.PropertyName)
                Value = e.Value;
        }
    }
}
