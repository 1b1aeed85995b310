/*
 * Stands in for UnityDI, the small DI container: marks a field or property that Container.BuildUp
 * fills, optionally with the name it was registered under.
 */
using System;

namespace UnityDI
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute()
        {
        }

        public DependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
