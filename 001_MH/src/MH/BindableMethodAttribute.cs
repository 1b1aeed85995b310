/*
 * Marks a public method that UI bindings call by name as a command of its view model.
 */
using System;

namespace MH
{
    [AttributeUsage(AttributeTargets.Method)]
    public class BindableMethodAttribute : Attribute
    {
    }
}
