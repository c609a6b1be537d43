/*
 * Abstract, class-only base for lifetime-scope markers; its protected constructor allows only
 * derived instances.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal abstract class LifetimeScopeAttribute : Attribute
    {
        protected LifetimeScopeAttribute()
        {
        }
    }
}
