namespace Belrador.Common.Modules.Method.Item
{
    /// <summary>
    /// One method.
    /// </summary>
    public interface IMethodItem<TMethodType, TViewType>
    {
    }
}
