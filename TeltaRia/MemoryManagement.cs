using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TeltaRia {
	public class MemoryManagement {

		[DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		static extern int SetProcessWorkingSetSize(IntPtr process, 
			IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

		public void FlushMemory() {
			GC.Collect();
			GC.WaitForPendingFinalizers();
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
				// Passing -1 for both sizes asks Windows to trim the working set. Off NT platforms
				// only the collection runs.
				SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle,
					new IntPtr(-1), new IntPtr(-1));
			}
		}
	}
}
