namespace Belrador.MVVM.Models
{
    /// <summary>
    /// Something that can rebuild or resend its state on request.
    /// </summary>
    public interface IRefreshable
    {
        void Refresh();
    }
}
