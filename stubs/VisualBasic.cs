// Stand-in for the framework's Microsoft.VisualBasic, of which the code calls only Strings.StrConv(text,
// VbStrConv.TraditionalChinese, lcid) (the 繁体 exports); Mono's VB runtime answers it with PlatformNotSupportedException.
// src/Web2004.csproj compiles against this in place of the framework's library. The conversion is handed on to
// OpenCC (Debian's libopencc1.1 and its data, configuration s2t.json: simplified to traditional characters).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.VisualBasic
{
	public enum VbStrConv { TraditionalChinese }

	public static class Strings
	{
		const string OpenCC = "libopencc.so.1.1";
		[DllImport(OpenCC)] static extern IntPtr opencc_open(string configFileName);
		[DllImport(OpenCC)] static extern IntPtr opencc_convert_utf8(IntPtr opencc, byte[] input, UIntPtr length);
		[DllImport(OpenCC)] static extern void opencc_convert_utf8_free(IntPtr text);
		[DllImport(OpenCC)] static extern int opencc_close(IntPtr opencc);

		// The locale only chose the Chinese code page for the conversion on Windows; OpenCC works on Unicode text.
		public static string StrConv(string str, VbStrConv conversion, int localeID)
		{
			IntPtr converter = opencc_open("s2t.json");
			if (converter == new IntPtr(-1)) throw new InvalidOperationException("OpenCC cannot open s2t.json");
			try
			{
				byte[] input = Encoding.UTF8.GetBytes(str);
				IntPtr output = opencc_convert_utf8(converter, input, new UIntPtr((uint)input.Length));
				int length = 0;
				while (Marshal.ReadByte(output, length) != 0) length++;
				byte[] result = new byte[length];
				Marshal.Copy(output, result, 0, length);
				opencc_convert_utf8_free(output);
				return Encoding.UTF8.GetString(result);
			}
			finally
			{
				opencc_close(converter);
			}
		}
	}
}
