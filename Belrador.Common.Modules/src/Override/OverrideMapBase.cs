using Belrador.Ftdi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// Describes the override items of a program: the roots in the order they are added, each
    /// with its children. Enumerating the map yields the roots.
    /// </summary>
    public abstract class OverrideMapBase : IEnumerable<IOverrideItemParameters>
    {
        #region Fields

        private readonly List<IOverrideItemParameters> _Roots = new List<IOverrideItemParameters>();

        #endregion

        #region Constructors

        protected OverrideMapBase(OverrideLayout layout)
        {
            Layout = layout;
        }

        #endregion

        #region Properties

        public OverrideLayout Layout { get; }

        #endregion

        #region Methods

        protected IOverrideItemParameters CreateParameters(string key, string displayName)
            => new OverrideItemParameters(key, displayName, null, null);

        protected IOverrideItemParameters CreateParameters(string key, string displayName, FtdiChannel channel)
            => new OverrideItemParameters(key, displayName, null, channel);

        protected IOverrideItemParameters CreateParameters(string key, byte boardNumber, string displayName, FtdiChannel channel)
            => new OverrideItemParameters(key, displayName, boardNumber, channel);

        /// <summary>
        /// Relies on the parent coming from CreateParameters; replaces any children set before.
        /// </summary>
        protected void SetChildren(IOverrideItemParameters parent, IEnumerable<IOverrideItemParameters> children)
        {
            if (!(parent is OverrideItemParameters parameters)) throw new ArgumentException("The parent must be created by CreateParameters", nameof(parent));

            parameters.Children = children.ToList();
        }

        /// <summary>
        /// A root key must be unique, since OverrideViewModelBase looks roots up by key.
        /// </summary>
        protected void AddOverrideItem(IOverrideItemParameters root)
        {
            if (_Roots.Any(q => q.Key == root.Key)) throw new ArgumentException($"Override item {root.Key} is already added", nameof(root));

            _Roots.Add(root);
        }

        public IEnumerator<IOverrideItemParameters> GetEnumerator() => _Roots.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion
    }
}
