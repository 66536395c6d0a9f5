using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using System;
using System.Xml.Serialization;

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
            return (SequenceModel)MemberwiseClone();
        }
    }
}
