/*
 * Exposes a reference system manager over the native engine through Module1 functions. Each string
 * argument is copied into unmanaged UTF-16 memory with StringToHGlobalUni, passed as a char
 * pointer and freed once the call returns. Loading, add-on loading and saving take a path and
 * return the engine's uint status, while FetchByEPSG passes a numeric code straight through.
 */
using System;

namespace CoreNET
{
	/// <summary>
	/// Each member calls the native engine only while HasValidPtr() holds; otherwise it does
	/// nothing, returns false, or returns the fixed failure code valrarix.ErrorTexts.INVALID_ARG.
	/// </summary>
	public class RefSystemsMgr : RefSystemManagerHandle
	{
		public unsafe string ActiveSystem
		{
			set
			{
				// When the pointer is invalid the value is dropped silently. A null value is not
				// rejected: StringToHGlobalUni returns IntPtr.Zero for null, so the engine
				// receives a null pointer.
				if (HasValidPtr())
				{
					// The buffer lives only for this call, so the native side must copy the text
					// if it needs it after returning.
					System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
					Module1.RefSystemManager_SetActiveSystem(this.GetNativePtr(), (char*)ptr.ToPointer());
					System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
				}
			}
		}

		public unsafe bool HasActiveSystem
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool result;
				if (this.HasValidPtr())
				{
					result = Module1.RefSystemManager_HasActiveSystem(this.GetNativePtr());
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		public unsafe uint LoadSystems(string path)
		{
			uint result;
			// A null path returns INVALID_ARG without reaching the engine, the same code as an
			// invalid pointer, so callers cannot tell the two cases apart.
			if ((this.HasValidPtr()) && (path != null))
			{
				System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(path);
				char* nativePath = (char*)ptr.ToPointer();
				result = Module1.RefSystemManager_LoadSystems(this.GetNativePtr(), nativePath);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

			}
			else
			{
				result = valrarix.ErrorTexts.INVALID_ARG;
			}
			return result;
		}

		public unsafe uint LoadAddOnSystems(string path)
		{
			uint result;
			if ((this.HasValidPtr()) && (path != null))
			{
				System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(path);
				char* nativePath = (char*)ptr.ToPointer();
				result = Module1.RefSystemManager_LoadAddOnSystems(this.GetNativePtr(), nativePath);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

			}
			else
			{
				result = valrarix.ErrorTexts.INVALID_ARG;
			}
			return result;
		}

		public unsafe uint SaveSystems(string path)
		{
			uint result;
			if ((this.HasValidPtr()) && (path != null))
			{
				System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(path);
				char* nativePath = (char*)ptr.ToPointer();
				result = Module1.RefSystemManager_SaveSystems(this.GetNativePtr(), nativePath);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

			}
			else
			{
				result = valrarix.ErrorTexts.INVALID_ARG;
			}
			return result;
		}

		public unsafe void ClearSystems()
		{
			if (this.HasValidPtr())
			{
				Module1.RefSystemManager_ClearSystems(this.GetNativePtr());
			}
			return;
		}

		public unsafe uint FetchByEPSG(uint code)
		{
			uint result;
			if (this.HasValidPtr())
			{
				// The code is not range-checked here, so any value, including zero, reaches the
				// engine unchanged.
				result = Module1.RefSystemManager_FetchByEPSG(this.GetNativePtr(), code);
			}
			else
			{
				result = valrarix.ErrorTexts.INVALID_ARG;
			}
			return result;
		}
	}
}
