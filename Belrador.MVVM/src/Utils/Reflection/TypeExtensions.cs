using System;
using System.Linq;
using System.Reflection;

namespace Belrador.MVVM.Utils.Reflection
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The public instance properties of a class, inherited ones included. For an interface:
        /// its own properties and those of every interface it inherits, so a name declared on
        /// two of them comes twice.
        /// </summary>
        public static PropertyInfo[] GetPublicProperties(this Type type)
        {
            const BindingFlags FLAGS = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

            if (!type.IsInterface)
                return type.GetProperties(FLAGS);

            return new[] { type }.Concat(type.GetInterfaces())
                                 .SelectMany(t => t.GetProperties(FLAGS))
                                 .ToArray();
        }
    }
}
