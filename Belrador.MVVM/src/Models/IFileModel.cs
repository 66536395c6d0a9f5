namespace Belrador.MVVM.Models
{
    /// <summary>
    /// A model saved to and loaded from a file.
    /// </summary>
    public interface IFileModel<T>
    {
    }
}
