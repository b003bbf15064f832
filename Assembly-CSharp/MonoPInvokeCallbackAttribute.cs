using System;

/// <summary>
/// Marks static callbacks given to native code so the AOT compiler keeps entry points for them. The
/// type argument is only used to match the signature, and the attribute stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute {

	/// <summary>
	/// Use this to annotate the static callback functions that are passed to unmanaged code. The calbacks are called from c without the knowledge
	/// of managed code, so the optimizations on iOS can not be made. This lets the AOT compiler know the entry points, so it can make the needed adjustments.
	/// https://developer.xamarin.com/guides/ios/advanced_topics/reverse_p-invoke_trampolines/
	/// </summary>
	/// <param name="type">Type.</param>
	public MonoPInvokeCallbackAttribute (Type type) {}
}
