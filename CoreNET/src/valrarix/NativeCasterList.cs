/*
 * Gives native code a list of NTRIP entries. Create wraps each entry, and the list itself, in Heap
 * slots. getCount and getAt read the list, and Delete frees it, while its Dispose deletes every
 * entry slot.
 */
using System;
using System.Collections.Generic;

namespace valrarix
{
    /// <summary>
    /// A list of casters or streams; it owns its entries (CNtripSource objects) and deletes them
    /// with itself.
    /// </summary>
    internal sealed unsafe class CasterList : NativeData, IDisposable
    {
        internal readonly List<IntPtr> Items = new List<IntPtr>();

        public void Dispose()
        {
            foreach (IntPtr item in Items)
            {
                // Entry pointers returned by getAt become invalid here.
                Heap.Delete((void*)item);
            }
            Items.Clear();
        }
    }

    internal unsafe partial struct NativeCasterList
    {
        internal static NativeCasterList* Create(IEnumerable<NtripEntry> entries)
        {
            CasterList list = new CasterList();
            foreach (NtripEntry entry in entries)
            {
                list.Items.Add((IntPtr)Heap.New<CNtripSource>(entry));
            }
            return Heap.New<NativeCasterList>(list);
        }

        internal static int getCount(NativeCasterList* p)
        {
            CasterList list = Heap.Get<CasterList>(p);
            return list == null ? 0 : list.Items.Count;
        }

        internal static CNtripSource* getAt(NativeCasterList* p, int index)
        {
            // The caller must pass a live list and an index from 0 to getCount - 1. Unlike
            // getCount, this method does not treat a null list as empty.
            return (CNtripSource*)Heap.Get<CasterList>(p).Items[index];
        }

        internal static void Delete(NativeCasterList* p)
        {
            Heap.Delete(p);
        }
    }
}
