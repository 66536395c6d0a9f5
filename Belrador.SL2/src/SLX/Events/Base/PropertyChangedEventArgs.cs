namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// The base of every SLX event args class. It is a System.ComponentModel.PropertyChangedEventArgs,
    /// so the view-model bases that constrain their args to PropertyChangedEventArgs (without
    /// importing System.ComponentModel) accept the SLX args; PropertyName is the component name.
    /// </summary>
    public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        public PropertyChangedEventArgs()
            : base(null)
        {
        }

        public PropertyChangedEventArgs(string propertyName)
            : base(propertyName)
        {
        }
    }
}
