using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Process;
using System;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.Maps
{
    /// <summary>
    /// The processes of a program, one per key; entries look processes up by type.
    /// </summary>
    public abstract class ProcessMapBase<TKey> : GenericMapBase<TKey, ProcessBase>
    {
        #region Methods

        /// <summary>
        /// The first process of type T; throws when the map holds none.
        /// </summary>
        public T GetProcess<T>() where T : ProcessBase
            => this.OfType<T>().FirstOrDefault() ?? throw new InvalidOperationException($"The process map holds no {typeof(T).Name}");

        #endregion
    }
}
