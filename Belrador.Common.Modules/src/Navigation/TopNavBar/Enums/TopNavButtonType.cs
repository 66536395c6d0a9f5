namespace Belrador.Common.Modules.Navigation.TopNavBar.Enums
{
    /// <summary>
    /// The top nav buttons. View is another name of Display, so a section asked for as View finds
    /// the button registered as Display.
    /// </summary>
    public enum TopNavButtonType
    {
        Sequence,
        Display,
        Method,
        Settings,
        View = Display
    }
}
