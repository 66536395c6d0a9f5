// Stand-in for Telerik.Reporting.ObjectDataSource (Telerik is not served by the package registry).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Telerik.Reporting
{
    /// <summary>
    /// Gets a report's rows from a type: DataSource is the type (made with its parameterless
    /// constructor), DataMember the method that returns the rows, called with the Parameters
    /// matched to its arguments by name.
    /// </summary>
    public class ObjectDataSource
    {
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public ObjectDataSourceParameterCollection Parameters { get; } = new ObjectDataSourceParameterCollection();

        /// <summary>
        /// The rows the method returns; null gives none.
        /// </summary>
        internal IEnumerable GetRows()
        {
            var type = (Type)DataSource;
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == DataMember && m.GetParameters().All(p => Parameters[p.Name] != null))
                .OrderByDescending(m => m.GetParameters().Length)
                .FirstOrDefault() ?? throw new MissingMethodException(type.FullName, DataMember);
            object result = method.Invoke(Activator.CreateInstance(type, true), method.GetParameters().Select(p => Parameters[p.Name].Value).ToArray());
            return result as IEnumerable ?? new object[0];
        }
    }
}
