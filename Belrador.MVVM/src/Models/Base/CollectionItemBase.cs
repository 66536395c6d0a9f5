using Prism.Mvvm;
using System;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Bindable base of a row of a CollectionBase; rows are saved with XmlSerializer, so they
    /// need a parameterless constructor.
    /// </summary>
    [Serializable]
    public abstract class CollectionItemBase : BindableBase
    {
    }
}
