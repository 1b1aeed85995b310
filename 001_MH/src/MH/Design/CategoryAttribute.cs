/*
 * Groups a state class under a category name in the editor's lists; it carries no runtime
 * behaviour.
 */
using System;

namespace MH.Design
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class CategoryAttribute : Attribute
    {
        public readonly string Category;

        public CategoryAttribute(string category)
        {
            Category = category;
        }
    }
}
