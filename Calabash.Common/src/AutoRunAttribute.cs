/*
 * Marker attribute for methods only, not inherited by overriding methods, carrying no data.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal class AutoRunAttribute : Attribute
    {
        public AutoRunAttribute()
        {
        }
    }
}
