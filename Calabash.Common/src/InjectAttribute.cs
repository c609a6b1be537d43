/*
 * Marker attribute for classes only, not inherited by subclasses, carrying no data.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal class InjectAttribute : Attribute
    {
        public InjectAttribute()
        {
        }
    }
}
