// Stand-in for Telerik's WPF XAML namespace: maps http://schemas.telerik.com/2008/xaml/presentation to
// the stand-in control namespaces (Telerik is not served by the package registry).
using System.Windows.Markup;

[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
