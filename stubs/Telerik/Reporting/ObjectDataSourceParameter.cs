// Stand-in for Telerik.Reporting.ObjectDataSourceParameter (Telerik is not served by the package registry).
using System;

namespace Telerik.Reporting
{
    /// <summary>
    /// An argument of the data member an ObjectDataSource calls, matched to it by Name.
    /// </summary>
    public class ObjectDataSourceParameter
    {
        public ObjectDataSourceParameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public Type Type { get; set; }

        public object Value { get; set; }
    }
}
