using System;
using System.Reflection;

namespace Calabash.Common
{
    /// <summary>
    /// Called for methods marked with TAttribute on registered classes.
    /// </summary>
    public interface IInterceptor<TAttribute> where TAttribute : Attribute
    {
        void Intercept(IInvocation invocation);
    }

    /// <summary>
    /// One intercepted call.
    /// </summary>
    public interface IInvocation
    {
        object[] Arguments { get; }
        Type[] GenericArguments { get; }
        object InvocationTarget { get; }
        MethodInfo Method { get; }
        MethodInfo MethodInvocationTarget { get; }
        object Proxy { get; }
        object ReturnValue { get; set; }
        Type TargetType { get; }
        object GetArgumentValue(int index);
        MethodInfo GetConcreteMethod();
        MethodInfo GetConcreteMethodInvocationTarget();
        void Proceed();
        /// <summary>
        /// The setters for arguments and ReturnValue let an interceptor change both the call's
        /// inputs and its result.
        /// </summary>
        void SetArgumentValue(int index, object value);
    }
}
