/*
 * Declares value types with a native memory layout for interop. Three structs expose static
 * CopyFrom, and NativeSizedValue also Destroy, each handing raw pointers to NativeHelpers. Beside
 * them are a fixed 28-byte string value and a sequence header of pointer, count and element size.
 */
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// The fixed Size of 28 bytes is the whole footprint. CopyFrom and Destroy touch it only
	/// through NativeHelpers and need valid pointers.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
	[System.Runtime.CompilerServices.UnsafeValueType]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	[Microsoft.VisualC.DebugInfoInPDB]
	internal struct NativeSizedValue
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeSizedValue* self, NativeSizedValue* source) { NativeHelpers.Copy(self, source); }
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void Destroy(NativeSizedValue* self) { NativeHelpers.Clear(self); }
	}

	[Microsoft.VisualC.DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeCopyable
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeCopyable* self, NativeCopyable* source) { NativeHelpers.Copy(self, source); }
	}

	[Microsoft.VisualC.DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeAssignable
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeAssignable* self, NativeAssignable* source) { NativeHelpers.Copy(self, source); }
	}

	/// <summary>
	/// A 28-byte native string value holding its text in place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct basic_string { }

	/// <summary>
	/// A native sequence: a pointer to its first element, the element count and the element size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct vector
	{
		/// <summary>
		/// Together with m_uiElementSize this spans the data: 3 elements of 4 bytes occupy 12 bytes
		/// from m_pFirst.
		/// </summary>
		public byte* m_pFirst;
		public uint m_uiCount;
		public uint m_uiElementSize;
	}
}
