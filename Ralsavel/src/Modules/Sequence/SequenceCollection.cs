/*
 * Holds the sequence rows and can fill itself with a given number of new enabled, blank rows.
 */
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.MVVM.Models.Base;

namespace Ralsavel.Modules.Sequence
{
    public class SequenceCollection : CollectionBase<SequenceItem>
    {
        public SequenceCollection() : base() { }

        public void AddSequenceItem(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                // Names always restart at "1" on each call, so adding to a collection that is not
                // empty repeats names.
                SequenceItem item = new SequenceItem()
                {
                    Name = (i + 1).ToString(),
                    IsEnabled = true,
                    Status = SequenceStatus.Blank
                 };

                base.Add(item);
            }
        }
    }
}
