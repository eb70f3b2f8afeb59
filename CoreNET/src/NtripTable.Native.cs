/*
 * Wraps a native NTRIP table and turns caster source tables into managed lists. NtripTableBase
 * holds the native pointer and a flag saying whether it owns it, and NtripTable creates an owned
 * one. LoadStreams passes the host as an ANSI copy. Each native list that LoadStreams or
 * extractCasters receives is copied field by field through Text and then deleted, so no native
 * list outlives the call that got it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CoreNET
{
  public partial class NtripTableBase
  {
    /// <summary>
    /// With destroy false the pointer is borrowed: ReleaseNative only forgets it and never deletes
    /// it.
    /// </summary>
    internal unsafe NtripTableBase(valrarix.CNtripTable* pNative, bool destroy)
    {
      this.m_pNative = pNative;
      this.m_Destroy = destroy;
    }

    ~NtripTableBase()
    {
      this.Dispose(false);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe bool HasValidPtr()
    {
      return this.m_pNative != null;
    }

    /// <summary>
    /// OnPreDestroyNative runs on this path only; ReleaseNative on its own skips it.
    /// </summary>
    private void ReleaseManaged()
    {
      this.OnPreDestroyNative();
      this.ReleaseNative();
    }

    private unsafe void ReleaseNative()
    {
      // The field is cleared before the delete, so a repeated call sees null and deletes nothing.
      valrarix.CNtripTable* pNative = this.m_pNative;
      this.m_pNative = null;
      if (this.m_Destroy && pNative != null)
      {
        valrarix.CNtripTable.Delete(pNative);
      }
    }
  }

  public partial class NtripTable
  {
    public unsafe NtripTable() : base(valrarix.CNtripTable.Create(), true)
    {
    }

    /// <summary>
    /// Load the streams of a caster's source table; null if the caster cannot be reached or
    /// answers with an error.
    /// </summary>
    public unsafe List<NtripSource> LoadStreams(string host, ushort port)
    {
      if (!this.HasValidPtr() || host == null)
      {
        return (List<NtripSource>) null;
      }
      // The ANSI copy is freed as soon as loadStreams returns, so that call must not keep the
      // pointer.
      IntPtr hostStr = Marshal.StringToHGlobalAnsi(host);
      valrarix.NativeCasterList* streams = valrarix.CNtripTable.loadStreams(this.GetNativePtr(), (sbyte*) hostStr.ToPointer(), port);
      Marshal.FreeHGlobal(hostStr);
      if (streams == null)
      {
        return (List<NtripSource>) null;
      }
      List<NtripSource> list = new List<NtripSource>();
      // An empty source table yields an empty list; null is kept for the early returns above.
      int count = valrarix.NativeCasterList.getCount(streams);
      for (int i = 0; i < count; ++i)
      {
        valrarix.CNtripSource* p = valrarix.NativeCasterList.getAt(streams, i);
        list.Add(new NtripSource
        {
          MountPoint = Text(p, valrarix.CNtripSource.Fields.Mountpoint),
          Identifier = Text(p, valrarix.CNtripSource.Fields.Identifier),
          Format = Text(p, valrarix.CNtripSource.Fields.Format),
          FmtDetails = Text(p, valrarix.CNtripSource.Fields.FormatDetails),
          NavSystem = Text(p, valrarix.CNtripSource.Fields.NavSystem),
          Network = Text(p, valrarix.CNtripSource.Fields.Network),
          Country = Text(p, valrarix.CNtripSource.Fields.Country),
          Generator = Text(p, valrarix.CNtripSource.Fields.Generator),
          Compression = Text(p, valrarix.CNtripSource.Fields.Compression),
          Authentication = Text(p, valrarix.CNtripSource.Fields.Authentication),
          SendNmea = valrarix.CNtripSource.getSendNmea(p)
        });
      }
      // Deleted only after the loop, once every entry has been copied into managed strings.
      valrarix.NativeCasterList.Delete(streams);
      return list;
    }

    /// <summary>
    /// Copies a native caster list into NtripCaster objects and deletes it; null stays null.
    /// </summary>
    private unsafe List<NtripCaster> extractCasters(valrarix.NativeCasterList* casters)
    {
      if (casters == null)
      {
        return (List<NtripCaster>) null;
      }
      List<NtripCaster> list = new List<NtripCaster>();
      int count = valrarix.NativeCasterList.getCount(casters);
      for (int i = 0; i < count; ++i)
      {
        valrarix.CNtripSource* p = valrarix.NativeCasterList.getAt(casters, i);
        list.Add(new NtripCaster
        {
          Name = Text(p, valrarix.CNtripSource.Fields.Name),
          IpAddress = Text(p, valrarix.CNtripSource.Fields.Host),
          IpPort = (short) valrarix.CNtripSource.getPort(p),
          Country = Text(p, valrarix.CNtripSource.Fields.Country),
          Info = Text(p, valrarix.CNtripSource.Fields.Info),
          SendNmea = valrarix.CNtripSource.getSendNmea(p)
        });
      }
      valrarix.NativeCasterList.Delete(casters);
      return list;
    }

    /// <summary>
    /// Copies the null-terminated text that getText returns for one field into a new managed
    /// string.
    /// </summary>
    private static unsafe string Text(valrarix.CNtripSource* p, valrarix.CNtripSource.Fields field)
    {
      return new string(valrarix.CNtripSource.getText(p, field));
    }
  }
}
