// Stand-in for Telerik.Reporting.ObjectDataSourceParameterCollection (Telerik is not served by the package registry).
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Reporting
{
    public class ObjectDataSourceParameterCollection : Collection<ObjectDataSourceParameter>
    {
        /// <summary>
        /// The parameter of that name, or null when there is none.
        /// </summary>
        public ObjectDataSourceParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}
