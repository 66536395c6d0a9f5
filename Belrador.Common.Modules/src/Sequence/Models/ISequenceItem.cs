namespace Belrador.Common.Modules.Sequence.Models
{
    /// <summary>
    /// One row of a sequence.
    /// </summary>
    public interface ISequenceItem
    {
    }
}
