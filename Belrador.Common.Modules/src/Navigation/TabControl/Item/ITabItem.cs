namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    /// <summary>
    /// One tab: TemplateName is the application resource key of the DataTemplate that shows
    /// ViewModel.
    /// </summary>
    public interface ITabItem
    {
        string TemplateName { get; }

        object ViewModel { get; }

        bool IsSelected { get; }
    }
}
