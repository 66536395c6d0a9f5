using Prism.Events;

namespace Belrador.Common.Modules.Navigation.Events
{
    /// <summary>
    /// Published when a nav button that shows a view is selected; the payload is that view.
    /// </summary>
    public class ViewSelectedEvent<TView> : PubSubEvent<TView>
    {
    }
}
