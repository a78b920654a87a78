// Part of the stand-in for the Android framework (Mono.Android): Android.Runtime.
using System;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>Resource ids are read from the app's Resource class as they are, so there is nothing to update.</summary>
	public static class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}
}
