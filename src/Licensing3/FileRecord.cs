using System.Runtime.InteropServices;

namespace Licensing3
{
	/// <summary>
	/// Record read with Marshal.PtrToStructure from the buffer that NativeGetAdaptersInfo fills:
	/// Size bytes of Header are used.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FileRecord
	{
		public int Size;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Header;
	}
}
