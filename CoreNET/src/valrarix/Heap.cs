using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valrarix
{
    /// <summary>
    /// The native heap of valrarix: each native object is one slot of unmanaged memory that holds a
    /// GCHandle to the managed object doing its work, so a pointer the wrappers keep stays valid
    /// until Delete. Module1 uses the same slot layout for its handles.
    /// </summary>
    internal static unsafe class Heap
    {
        internal static T* New<T>(object managed) where T : unmanaged
        {
            IntPtr* slot = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *slot = GCHandle.ToIntPtr(GCHandle.Alloc(managed));
            return (T*)slot;
        }

        internal static TObj Get<TObj>(void* p) where TObj : class
        {
            if (p == null || *(IntPtr*)p == IntPtr.Zero)
            {
                return null;
            }
            return GCHandle.FromIntPtr(*(IntPtr*)p).Target as TObj;
        }

        internal static void Delete(void* p)
        {
            if (p == null)
            {
                return;
            }
            IntPtr* slot = (IntPtr*)p;
            if (*slot != IntPtr.Zero)
            {
                GCHandle handle = GCHandle.FromIntPtr(*slot);
                (handle.Target as NativeData)?.FreeStrings();
                (handle.Target as IDisposable)?.Dispose();
                handle.Free();
                *slot = IntPtr.Zero;
            }
            Marshal.FreeHGlobal((IntPtr)slot);
        }
    }

    /// <summary>
    /// Base of the managed state behind a native object: the texts it hands out stay in memory it
    /// owns until it changes them again or is deleted.
    /// </summary>
    internal class NativeData
    {
        private readonly Dictionary<string, IntPtr> m_Texts = new Dictionary<string, IntPtr>();

        internal unsafe sbyte* Ansi(string key, string value)
        {
            return (sbyte*)Keep(key, Marshal.StringToHGlobalAnsi(value ?? string.Empty));
        }

        internal unsafe char* Wide(string key, string value)
        {
            return (char*)Keep(key, Marshal.StringToHGlobalUni(value ?? string.Empty));
        }

        private IntPtr Keep(string key, IntPtr text)
        {
            lock (m_Texts)
            {
                if (m_Texts.TryGetValue(key, out IntPtr old))
                {
                    Marshal.FreeHGlobal(old);
                }
                m_Texts[key] = text;
            }
            return text;
        }

        internal void FreeStrings()
        {
            lock (m_Texts)
            {
                foreach (IntPtr text in m_Texts.Values)
                {
                    Marshal.FreeHGlobal(text);
                }
                m_Texts.Clear();
            }
        }
    }
}
