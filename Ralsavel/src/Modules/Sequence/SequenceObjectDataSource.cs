using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;

namespace Ralsavel.Modules.Sequence
{
    [System.ComponentModel.DataObject(true)]
    internal class SequenceObjectDataSource
    {
        /// <summary>
        /// Fallback data for designers or grids bound without a sequence; returns two placeholder
        /// items.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select)]
        public List<SequenceItem> GetData()
        {
            // a method to bind to the grid where it is not applicable
            List<SequenceItem> list = new List<SequenceItem>();
            list.Add(new SequenceItem() { ID = "1", Name = "1" });
            list.Add(new SequenceItem() { ID = "2", Name = "2" });

            return list;
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select)]
        public List<SequenceItem> GetSequenceData(SequenceModel obj)
        {
            // A null sequence returns the placeholder list instead of throwing.
            if (obj == null)
                return GetData();
            else
            {
                //this function gets invoked twice when programmatically binding object as data source to grid;
                //that is why it is necessary to handle null values in the custom query.
                return obj.Collection
                          .Where(t => t.Status != SequenceStatus.Deleted)
                          .ToList();
            }
        }
    }
}
