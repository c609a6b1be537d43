/*
 * Class-level marker attributes: one flags a class for injection, and an abstract base with three
 * empty subclasses names a lifetime scope to apply.
 */
using System;

namespace Calabash.Common
{
    [AttributeUsage(AttributeTargets.Class, Inherited=false)]
    class InjectAttribute : Attribute
    {
        public InjectAttribute() { }
    }

    /// <summary>
    /// The usage rule declared here is inherited by the three subclasses below, so each can be
    /// placed only on classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=false)]
    abstract class LifetimeScopeAttribute : Attribute
    {
        protected LifetimeScopeAttribute() { }
    }

    class SingletonAttribute : LifetimeScopeAttribute
    {
        public SingletonAttribute() : base()
        {

        }
    }

    class InstanceAttribute : LifetimeScopeAttribute
    {
        public InstanceAttribute()
            : base()
        {

        }
    }

    class SessionAttribute : LifetimeScopeAttribute
    {
        public SessionAttribute()
            : base()
        {

        }
    }
}
