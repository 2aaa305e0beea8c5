/*
 * Small pointer helpers that the managed wrappers use to read native engine memory: ANSI strings,
 * vector counts and elements, the configurator's message and epsilon, and raw value copies. Only
 * ConvertString checks its pointer for null.
 */
using System;
using System.Runtime.InteropServices;
using SCTL;

/// <summary>
/// Native helper functions the managed wrappers call.
/// </summary>
internal static unsafe class NativeHelpers
{
	internal static string ConvertString(sbyte* pText)
	{
		// A null pointer, or a null result from the marshaller, gives "".
		return (pText == null) ? "" : (Marshal.PtrToStringAnsi((IntPtr)pText) ?? "");
	}

	internal static string ConvertString(std.basic_string* pText)
	{
		// The string object's own address is taken as the start of its characters.
		return ConvertString((sbyte*)pText);
	}

	internal static uint GetCount(std.vector* pContainer)
	{
		return pContainer->m_uiCount;
	}

	internal static void* GetElement(std.vector* pContainer, uint uiIndex)
	{
		// Callers must keep uiIndex below GetCount. The result is m_pFirst advanced by uiIndex
		// element sizes.
		return pContainer->m_pFirst + uiIndex * pContainer->m_uiElementSize;
	}

	internal static CMessageBuilder* GetMessageBuilder(CSafeConfigurator* pConfigurator)
	{
		return &pConfigurator->m_tMessageBuilder;
	}

	internal static sbyte* GetMessageText(CMessageBuilder* pMessageBuilder)
	{
		return pMessageBuilder->m_pszMessage;
	}

	internal static float GetFloatEpsilon(CSafeConfigurator* pConfigurator)
	{
		return pConfigurator->m_fEpsilon;
	}

	internal static void Copy(std.NativeSizedValue* self, std.NativeSizedValue* source)
	{
		Buffer.MemoryCopy(source, self, sizeof(std.NativeSizedValue), sizeof(std.NativeSizedValue));
	}

	internal static void Clear(std.NativeSizedValue* self)
	{
		byte* pByte = (byte*)self;
		// Zeroes the value byte by byte over its full native size.
		for (int i = 0; i < sizeof(std.NativeSizedValue); i++)
			pByte[i] = 0;
	}

	internal static void Copy(std.NativeCopyable* self, std.NativeCopyable* source)
	{
		*self = *source;
	}

	internal static void Copy(std.NativeAssignable* self, std.NativeAssignable* source)
	{
		*self = *source;
	}
}
