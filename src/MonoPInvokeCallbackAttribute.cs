/*
 * Marks methods that native code calls back; the constructor keeps nothing from its type argument.
 */
using System;
using System.Runtime.CompilerServices;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
