/*
 * Wraps the sequence rows in a serializable model, whose shallow clone shares referenced objects
 * with the original.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using System;

namespace Ralsavel.Modules.Sequence
{
    [Serializable()]
    public class SequenceModel : CollectionModelBase<SequenceCollection, SequenceItem>, IFileModel<SequenceModel>, IShallowCloneable<SequenceModel>
    {
        public SequenceModel() { }

        public void SetDefaultValues()
        {

        }

        public SequenceModel ShallowClone()
        {
            // Copies field values only, so referenced objects stay shared and no constructor runs.
            return (SequenceModel)MemberwiseClone();
        }
    }
}
