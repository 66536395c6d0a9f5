using System.Collections;
using System.Collections.Generic;
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// The comports in use by a controller (one item per board link).
    /// </summary>
    public class Comports : IComports
    {
        private readonly List<ComportItem> _Items = new List<ComportItem>();

        public void AddComportItem(ComportItem item)
        {
            _Items.Add(item);
        }

        public IEnumerator<ComportItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
