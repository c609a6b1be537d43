/*
 * Method-only attribute holding an unsigned order number, assigned once in the constructor because
 * the setter is private.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class HanlderOrderAttribute : Attribute
    {
        public HanlderOrderAttribute(uint order)
        {
            Order = order;
        }

        public uint Order { get; private set; }
    }
}
