namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// A copy whose fields are the same values and references as the original.
    /// </summary>
    public interface IShallowCloneable<T>
    {
        T ShallowClone();
    }
}
