/*
 * Marks a field that must be filled in the editor.
 */
using System;

namespace MH.Design
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}
