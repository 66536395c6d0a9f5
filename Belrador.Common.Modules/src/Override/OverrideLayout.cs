namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// How the override view arranges the root items: side by side or one under the other.
    /// </summary>
    public enum OverrideLayout
    {
        Columns,
        Rows
    }
}
