/*
 * Holds a pointer to a native valrarix.CIpcNMEAClient and implements IDisposable, so the public
 * Dispose routes to the virtual Dispose overload with true and then suppresses finalization.
 */
using System;

namespace CoreNET
{
	public partial class NativeResource : IDisposable
	{
		private bool m_Destroy;

		private bool m_LogTrace;

		private unsafe valrarix.CIpcNMEAClient* m_pNative;

		internal unsafe valrarix.CIpcNMEAClient* GetNativePtr()
		{
			return this.m_pNative;
		}

		internal virtual void OnPreDestroyNative()
		{
			return;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// A false argument runs only ReleaseNative, and true runs only ReleaseManaged.
			if (!disposing)
			{
				this.ReleaseNative();
			}
			else
			{
				this.ReleaseManaged();
			}
			return;
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
			return;
		}
	}
}
