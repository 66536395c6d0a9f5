using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Navigation.Utils
{
    /// <summary>
    /// Hands out ids that are unique for the life of the process, so navigation groups and
    /// entries never share one.
    /// </summary>
    public sealed class GlobalGuidPool
    {
        #region Fields

        private readonly HashSet<Guid> _IssuedGuids = new HashSet<Guid>();

        #endregion

        #region Constructors

        static GlobalGuidPool() => Instance = new GlobalGuidPool();

        private GlobalGuidPool()
        {
        }

        #endregion

        #region Properties

        public static GlobalGuidPool Instance { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Never returns Guid.Empty, which stands for "no group", nor an id issued before.
        /// </summary>
        public Guid GetNextUniqueGuid()
        {
            lock (_IssuedGuids)
            {
                Guid guid;
                do
                {
                    guid = Guid.NewGuid();
                }
                while (guid == Guid.Empty || !_IssuedGuids.Add(guid));

                return guid;
            }
        }

        #endregion
    }
}
