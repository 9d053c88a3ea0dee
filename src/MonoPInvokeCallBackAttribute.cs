/*
 * Declares a sealed attribute whose constructor takes the originating type but keeps no state.
 */
using System;

using UnityEngine;

/// <summary>
/// Indicates that the marked method will be called natively, allowing code generation optimizations. The supplied
/// type is the originating type.
/// </summary>
/// <seealso cref="http://www.mono-project.com/docs/advanced/pinvoke/"/>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
