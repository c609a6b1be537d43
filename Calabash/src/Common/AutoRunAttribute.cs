/*
 * Marker attribute for methods, not inherited by overriding methods, with no arguments or stored
 * state.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    class AutoRunAttribute : Attribute
    {
        public AutoRunAttribute()
        {
        }
    }
}
