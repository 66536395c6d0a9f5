// Stand-in for Telerik.Reporting.ObjectDataSource (Telerik is not served by the package registry).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Telerik.Reporting
{
    /// <summary>
    /// Gets a report's rows from an object: DataSource is an instance or a type (made with its
    /// parameterless constructor unless the method is static), DataMember the method that returns the
    /// rows, called with the Parameters matched to its arguments by name. Without a DataMember the
    /// rows are DataSource itself.
    /// </summary>
    public class ObjectDataSource
    {
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public ObjectDataSourceParameterCollection Parameters { get; } = new ObjectDataSourceParameterCollection();

        /// <summary>
        /// The rows: an enumerable result row by row, any other result as one row, null as none.
        /// </summary>
        internal IEnumerable GetRows()
        {
            object result = DataSource;
            if (!string.IsNullOrEmpty(DataMember))
            {
                Type type = DataSource as Type ?? DataSource.GetType();
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .Where(m => m.Name == DataMember && m.GetParameters().All(p => Parameters[p.Name] != null))
                    .OrderByDescending(m => m.GetParameters().Length)
                    .FirstOrDefault() ?? throw new MissingMethodException(type.FullName, DataMember);
                object target = method.IsStatic ? null : DataSource is Type ? Activator.CreateInstance(type, true) : DataSource;
                result = method.Invoke(target, method.GetParameters().Select(p => Parameters[p.Name].Value).ToArray());
            }
            else if (DataSource is Type type)
                result = Activator.CreateInstance(type, true);

            if (result == null) return new object[0];
            return result is IEnumerable rows && !(result is string) ? rows : new[] { result };
        }
    }
}
