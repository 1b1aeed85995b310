/*
 * Shows a float field as a slider between a minimum and a maximum in the editor.
 */
using System;

namespace MH.Design
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SliderFieldAttribute : Attribute
    {
        public readonly float Left;
        public readonly float Right;

        public SliderFieldAttribute(float left, float right)
        {
            Left = left;
            Right = right;
        }
    }
}
