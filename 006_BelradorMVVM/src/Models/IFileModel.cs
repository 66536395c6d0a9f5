namespace Belrador.MVVM.Models
{
    /// <summary>
    /// A model saved to and loaded from a file; SetDefaultValues gives the values used when there
    /// is no file.
    /// </summary>
    public interface IFileModel<T>
    {
        void SetDefaultValues();
    }
}
