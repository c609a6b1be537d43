/*
 * Method attribute, applied at most once and not inherited, that carries an unsigned ordering
 * number for a handler method.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    internal sealed class HanlderOrderAttribute : Attribute
    {
        public HanlderOrderAttribute(uint order)
        {
            this.Order = order;
        }

        /// <summary>
        /// Set only through the constructor, so the value stays fixed once the attribute is
        /// created.
        /// </summary>
        public uint Order
        {
            get;
            private set;
        }
    }
}
