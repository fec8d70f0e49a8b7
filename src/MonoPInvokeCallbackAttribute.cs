/*
 * Declares an attribute whose constructor takes a Type and ignores it.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute(Type type) {}
}
