using System;
using System.Collections;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Map.Base
{
    /// <summary>
    /// A keyed map that enumerates its values in the order they were added. Keys are compared
    /// with the default equality comparer, so any key type works.
    /// </summary>
    public abstract class GenericMapBase<TKey, TValue> : IEnumerable<TValue>
    {
        #region Private Fields

        private readonly Dictionary<TKey, TValue> _Map = new Dictionary<TKey, TValue>();

        private readonly List<TValue> _Values = new List<TValue>();

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Throws KeyNotFoundException for a key that was never added.
        /// </summary>
        public TValue this[TKey key]
        {
            get { return _Map[key]; }
        }

        #endregion Public Properties

        #region Public Methods

        public IEnumerator<TValue> GetEnumerator()
        {
            return _Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Throws ArgumentException when the key is already mapped; the first value stays.
        /// </summary>
        protected void AddMapItem(TKey key, TValue value)
        {
            if (_Map.ContainsKey(key)) throw new ArgumentException(string.Format("An item with the key {0} has already been added", key));

            _Map.Add(key, value);
            _Values.Add(value);
        }

        #endregion Protected Methods
    }
}
