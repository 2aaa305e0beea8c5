using System;
using System.Runtime.InteropServices;
using SCTL;

/// <summary>
/// Native helper functions the managed wrappers call.
/// </summary>
internal static unsafe class Module1
{
	internal static string ConvertString(sbyte* pText)
	{
		return (pText == null) ? "" : (Marshal.PtrToStringAnsi((IntPtr)pText) ?? "");
	}

	internal static string ConvertString(std.ax* pText)
	{
		return ConvertString((sbyte*)pText);
	}

	internal static uint mz(std.cf* pContainer)
	{
		return pContainer->m_uiCount;
	}

	internal static void* na(std.cf* pContainer, uint uiIndex)
	{
		return pContainer->m_pFirst + uiIndex * pContainer->m_uiElementSize;
	}

	internal static CMessageBuilder* nz(CSafeConfigurator* pConfigurator)
	{
		return &pConfigurator->m_tMessageBuilder;
	}

	internal static sbyte* ny(CMessageBuilder* pMessageBuilder)
	{
		return pMessageBuilder->m_pszMessage;
	}

	internal static float oa(CSafeConfigurator* pConfigurator)
	{
		return pConfigurator->m_fEpsilon;
	}

	internal static void mw(std.NativeSizedValue* self, std.NativeSizedValue* source)
	{
		Buffer.MemoryCopy(source, self, 28, 28);
	}

	internal static void mx(std.NativeSizedValue* self)
	{
		byte* pByte = (byte*)self;
		for (int i = 0; i < 28; i++)
			pByte[i] = 0;
	}

	internal static void nb(std.NativeCopyable* self, std.NativeCopyable* source)
	{
		*self = *source;
	}

	internal static void nh(std.NativeAssignable* self, std.NativeAssignable* source)
	{
		*self = *source;
	}
}
