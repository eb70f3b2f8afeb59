/*
 * Declares native entry points and thin managed forwarders for a set of native object types, keeps
 * GCHandle slots that let native memory refer to managed objects, and drives the module load and
 * unload sequence. Many externs take the native object pointer first as accessorThis. The managed
 * forwarders resolve that pointer through Heap.Get or a static Get on the matching type and return
 * the managed result, often with a null fallback. The string, value, IPC client and licence handle
 * helpers treat the first 8 bytes of a slot as the IntPtr of a GCHandle: an allocator writes it,
 * Get and Set read it, and Free releases it and writes 0 back. Loading stores a failure message,
 * increments PendingCount and undoes that increment on failure, while unloading decrements the
 * same counter and runs the final teardown only when it reaches 0.
 */
using System;
using System.Reflection;


internal partial class Module1
{
   /// <summary>
   /// Set to 1 only once per shutdown by the Exchange in DomainUnload. ResetShutdownStarted resets
   /// it to 0.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static int ShutdownStarted;
   /// <summary>
   /// FixedAddressValueType, used on every static in this block, keeps the field at one address for
   /// its whole lifetime, so native code may hold a pointer to it across garbage collections.
   /// InitProgress goes back to NotStarted through ResetInitProgress.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static CrtImplementationDetails.Progress InitProgress;
   /// <summary>
   /// ResetLoadProgress puts this back to NotStarted.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static CrtImplementationDetails.Progress LoadProgress;
   /// <summary>
   /// DomainUnload does no work while this is 0. Because its test uses &amp;&amp;, a zero count
   /// also leaves ShutdownStarted untouched, so a later unload with a non-zero count can still
   /// claim the flag and clean up. ResetActiveLoads sets it back to 0.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static int ActiveLoads;
   /// <summary>
   /// ResetRegistered sets this back to false.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static bool Registered;
   /// <summary>
   /// UnloadProgress and DomainProgress, below, are put back to NotStarted by ResetUnloadProgress
   /// and ResetDomainProgress.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static CrtImplementationDetails.Progress UnloadProgress;
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static CrtImplementationDetails.Progress DomainProgress;
   /// <summary>
   /// End pointer of the app-domain exit list. _initatexit_app_domain sets it equal to the begin
   /// pointer, which marks the list as empty; both hold values produced by EncodePointer, not raw
   /// addresses.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static unsafe delegate*<void>* __onexitend_app_domain;
   /// <summary>
   /// Raw form of a GCHandle, or null when none is stored. GetValueHandle turns a non-null value
   /// back into a GCHandle, and SetValueHandle nulls it before passing a new value on.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static unsafe void* ValueHandlePointer;
   /// <summary>
   /// Nesting count kept by EnterInit and LeaveInit. It is reset to 0 only when IsSetUp reports
   /// false on entry, and LeaveInit runs yj only on the step that brings it to exactly 0.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static int InitDepth;
   /// <summary>
   /// Capacity of the app-domain exit list in entries: 32 for a 256-byte block, so each entry takes
   /// 256 / 32 = 8 bytes, one 64-bit function pointer.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static ulong __exit_list_size_app_domain;
   /// <summary>
   /// Start of the app-domain exit list, stored as the EncodePointer form of the AllocHGlobal
   /// block; it must go through DecodePointer before the block is read or written.
   /// </summary>
   [System.Runtime.CompilerServices.FixedAddressValueType]
   internal static unsafe delegate*<void>* __onexitbegin_app_domain;

   /// <summary>
   /// DecodePointer reverses EncodePointer and returns the original pointer; applied to a value
   /// that was never encoded it yields an unrelated address. The ReliabilityContract declares that
   /// the call does not corrupt state and succeeds, which permits calls from constrained execution
   /// regions.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
   [System.Security.SecurityCritical]
   [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
   [System.Security.SuppressUnmanagedCodeSecurity]
   public static extern unsafe void* DecodePointer(void* pointer);

   /// <summary>
   /// EncodePointer returns an encoded form of the pointer that cannot be dereferenced until
   /// DecodePointer restores it. _initatexit_m and _initatexit_app_domain store only the encoded
   /// form of their list blocks.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
   [System.Security.SecurityCritical]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
   public static extern unsafe void* EncodePointer(void* pointer);

   /// <summary>
   /// Two methods share the name yr: this four-argument form and a form taking only the CAngle
   /// pointer. C# picks between them by argument count, so leaving out arguments switches to the
   /// other entry point.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double yr(valrarix.CAngle* accessorThis, ushort* a, ushort* b, double* azimuthDiff);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ys(valrarix.CAngle* accessorThis);

   /// <summary>
   /// yt also has a form taking only the CAngle pointer. This form additionally takes a double and
   /// a CAngle.Systems value.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAngle* yt(valrarix.CAngle* accessorThis, double a, valrarix.CAngle.Systems b);

   /// <summary>
   /// Unlike the extern entries around it, this one has a managed body: it forwards to
   /// CCoordWGS84.Latitude and returns the double unchanged. CoordWGS84_GetLongitude and
   /// CoordWGS84_GetAltitude have the same shape for their values.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double CoordWGS84_GetLatitude(valrarix.CCoordWGS84* accessorThis) { return valrarix.CCoordWGS84.Latitude(accessorThis); }

   /// <summary>
   /// yv and yx take the same CCoordWGS84 pointer and double, so type checking cannot tell a call
   /// meant for one from a call meant for the other; only the name does.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void yv(valrarix.CCoordWGS84* accessorThis, double value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double CoordWGS84_GetLongitude(valrarix.CCoordWGS84* accessorThis) { return valrarix.CCoordWGS84.Longitude(accessorThis); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void yx(valrarix.CCoordWGS84* accessorThis, double value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void yy(valrarix.CCoordWGS84* accessorThis);

   /// <summary>
   /// yz has a second form taking the pointer plus three doubles named lat, lon and ele; this form
   /// takes the pointer alone.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CCoordWGS84* yz(valrarix.CCoordWGS84* accessorThis);

   /// <summary>
   /// MarshalAs U1 on the result reads a single byte from the native side: 0 becomes false and any
   /// other value becomes true. The other bool results in this class use the same one-byte
   /// marshalling.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool za(valrarix.CArrayList.CBaseConstIterator* accessorThis, valrarix.CArrayList.CBaseConstIterator* a);

   /// <summary>
   /// zb also has a one-argument form. This two-argument form takes a second iterator, a.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* zb(valrarix.CArrayList.CBaseConstIterator* accessorThis, valrarix.CArrayList.CBaseConstIterator* a);

   /// <summary>
   /// zc takes its format as char*, 16-bit UTF-16 code units, followed by e and f. alk takes its
   /// format as sbyte*, 8-bit characters, and has no further arguments, so the two cannot be
   /// swapped without a cast.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zc(valrarix.CLogger.LogLevel a, sbyte* b, uint c, sbyte* d, char* format, valrarix.CVtArg* e, uint f);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* zd(valrarix.CArrayList.CBaseConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* ze(valrarix.CArrayList.CBaseConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* zf(valrarix.CArrayList.CBaseConstIterator* accessorThis, valrarix.CArrayList.CBaseConstIterator* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* zb(valrarix.CArrayList.CBaseConstIterator* accessorThis);

   /// <summary>
   /// zg, zi, afl and afm share one signature: a CArrayList pointer and an iterator pointer go in,
   /// and an iterator pointer comes out. Type checking cannot catch a call to the wrong one; only
   /// the name tells them apart.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* zg(valrarix.CArrayList* accessorThis, valrarix.CArrayList.CBaseConstIterator* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zh(valrarix.CArrayList.CBaseConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* zi(valrarix.CArrayList* accessorThis, valrarix.CArrayList.CBaseConstIterator* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList* zj(valrarix.CArrayList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zk(valrarix.CNMEACmdList* accessorThis, char* a, char* b, valrarix.r* c);

   /// <summary>
   /// zl also has a one-argument form taking pTarget. This two-argument form has the same parameter
   /// types as zm, so the pair differs only by name.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceCommand* zl(valrarix.CDeviceCommand* accessorThis, valrarix.CDeviceCommand* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceCommand* zm(valrarix.CDeviceCommand* accessorThis, valrarix.CDeviceCommand* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zn(valrarix.CNMEACmdList* accessorThis, char* a, valrarix.q* b);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zo(valrarix.CNMEACmdList* accessorThis, valrarix.CWString* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zp(valrarix.CWString* accessorThis);

   /// <summary>
   /// zq has three forms on CWString: with a char* argument, with another CWString pointer, and
   /// with no argument besides the receiver. A null literal as the second argument is ambiguous in
   /// C# between the char* and CWString* forms and needs a cast.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* zq(valrarix.CWString* accessorThis, char* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* zr(valrarix.CWString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zs(valrarix.CArrayList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zt(valrarix.CNMEACmdList* accessorThis, valrarix.q* a);

   /// <summary>
   /// zu also has a one-argument form taking only a pointer. This form adds a 64-bit size.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zu(void* accessorThis, ulong size);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* zq(valrarix.CWString* accessorThis, valrarix.CWString* a);

   /// <summary>
   /// zv pairs this CWString form with a char* form, and the same null-literal ambiguity as for zq
   /// applies.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* zv(valrarix.CWString* accessorThis, valrarix.CWString* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zw(valrarix.CArrayList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList* zx(valrarix.CArrayList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* zy(valrarix.CNMEACmdList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint zz(valrarix.CNMEACmdList* accessorThis, char* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEACmdList* aaa(valrarix.CNMEACmdList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void delete(void* pointer);

   /// <summary>
   /// The @ prefix lets the C# keyword new serve as the method name, so callers write
   /// Module1.@new(size). delete is not a C# keyword and needs no prefix. Sizes here are 64-bit.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* @new(ulong size);

   /// <summary>
   /// aab has a second form taking sbyte* chars. This one takes another CAString pointer.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aab(valrarix.CAString* accessorThis, valrarix.CAString* a);

   /// <summary>
   /// aac has five forms on CAString: another CAString, sbyte*, char*, am*, and none. The sbyte*
   /// and char* forms are separate entries, so casting a string pointer from one width to the other
   /// changes which one is called.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aac(valrarix.CAString* accessorThis, valrarix.CAString* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aad(valrarix.CDeviceCommand* accessorThis, valrarix.CAString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aac(valrarix.CAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aae(valrarix.CDeviceCommand* accessorThis, valrarix.CAString* answer, valrarix.al* doneFlag);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aaf(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aag(valrarix.CDeviceCommand* accessorThis, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint aah(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aai(valrarix.CDeviceCommand* accessorThis, valrarix.CAString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aaj(valrarix.CDeviceCommand* accessorThis, valrarix.CAString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aac(valrarix.CAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.am* aak(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aal(valrarix.CAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aam(valrarix.CAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.am* aan(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aac(valrarix.CAString* accessorThis, valrarix.am* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aao(valrarix.CAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aap(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aaq(valrarix.CDeviceCommand* accessorThis, sbyte* query);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aar(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aas(valrarix.CDeviceCommand* accessorThis, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint aat(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aau(valrarix.CDeviceCommand* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint aav(valrarix.CDeviceCommand* accessorThis, sbyte* query, sbyte* name, sbyte* type, sbyte* help);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceCommand* zl(valrarix.CDeviceCommand* pTarget);

   /// <summary>
   /// aaw comes in two forms keyed by a uint: one with a char* fallback before the CWString target
   /// and one without it. Both return a char* pointer.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* aaw(uint key, char* fallback, valrarix.CWString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* aaw(uint key, valrarix.CWString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* zq(valrarix.CWString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aax(valrarix.LangEnums.Languages language);

   /// <summary>
   /// aay, aaz and aba share one float-returning signature on CGGAString, as do abb and abc with
   /// ushort, so a mix-up passes type checking and only the name fixes which value is read.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float aay(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float aaz(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float aba(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ushort abb(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ushort abc(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGGAString.Qualities abd(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEATime* abe(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double CoordWGS84_GetAltitude(valrarix.CCoordWGS84* accessorThis) { return valrarix.CCoordWGS84.Altitude(accessorThis); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CCoordWGS84* abg(valrarix.CGGAString* accessorThis);

   /// <summary>
   /// abh has an sbyte* form and a CGGAString* form. Passing a null literal as the second argument
   /// is ambiguous in C# and needs a cast. abo, aby, acf, ach, agg, aia, aiy, aki and alw follow
   /// the same pattern for their own types.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGGAString* abh(valrarix.CGGAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGGAString* abh(valrarix.CGGAString* accessorThis, valrarix.CGGAString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.au* abi(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abj(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abk(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abl(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSAString.FixModes abm(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSAString.Selections abn(valrarix.CGSAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSAString* abo(valrarix.CGSAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSAString* abo(valrarix.CGSAString* accessorThis, valrarix.CGSAString* str);

   /// <summary>
   /// abp through abw all take a CGSTString pointer and return a float. With eight identical
   /// signatures in a row, only the name fixes which value is read.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abp(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abq(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abr(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abs(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abt(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abu(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abv(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float abw(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEATime* abx(valrarix.CGSTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSTString* aby(valrarix.CGSTString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSTString* aby(valrarix.CGSTString* accessorThis, valrarix.CGSTString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool abz(valrarix.CGSVString* accessorThis, ushort qualityRx, valrarix.CGSVString._tSatData* satData);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aca(valrarix.CGSVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ushort acb(valrarix.CGSVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ushort acc(valrarix.CGSVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe byte acd(valrarix.CGSVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe byte ace(valrarix.CGSVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSVString* acf(valrarix.CGSVString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CGSVString* acf(valrarix.CGSVString* accessorThis, valrarix.CGSVString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float acg(valrarix.CHDTString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CHDTString* ach(valrarix.CHDTString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CHDTString* ach(valrarix.CHDTString* accessorThis, valrarix.CHDTString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aci(valrarix.DeviceEnums.Sources source);

   /// <summary>
   /// acj and ack take identical arguments, an IPC client, an IpcEnums.Groups id and a uint, and
   /// both return bool, so only the name separates them.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool acj(valrarix.CIpcClient* accessorThis, valrarix.IpcEnums.Groups id, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool ack(valrarix.CIpcClient* accessorThis, valrarix.IpcEnums.Groups id, uint value);

   /// <summary>
   /// acl has five forms, one for each of the slot pointer types bk, bl, bm, bn and bo. These are
   /// the same five types that the ReleaseCallbackSlot overloads accept. The pointer type of proc
   /// alone selects the entry.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acl(valrarix.CIpcNMEAClient* accessorThis, valrarix.bn* proc);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acl(valrarix.CIpcNMEAClient* accessorThis, valrarix.bo* proc);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acl(valrarix.CIpcNMEAClient* accessorThis, valrarix.bl* proc);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acl(valrarix.CIpcNMEAClient* accessorThis, valrarix.bk* proc);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acl(valrarix.CIpcNMEAClient* accessorThis, valrarix.bm* proc);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CIpcNMEAClient* acm(valrarix.CIpcNMEAClient* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceCommand* acn(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aco(valrarix.CNMEAServer* accessorThis, double value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double acp(valrarix.CNMEAServer* accessorThis);

   /// <summary>
   /// Resolves the managed NmeaServer behind the native pointer with Heap.Get and does nothing when
   /// none is found. Otherwise it reads X, Y and Z from coord through the CCoord getters and passes
   /// them to CCoord.Set on the server's LocalOffset. coord is only read.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe void NMEAServer_SetLocalOffset(valrarix.CNMEAServer* accessorThis, valrarix.CCoord* coord) { valrarix.NmeaServer s = valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis); if (s != null) valrarix.CCoord.Set(s.LocalOffset, valrarix.CCoord.GetX(coord), valrarix.CCoord.GetY(coord), valrarix.CCoord.GetZ(coord)); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acr(valrarix.CCoord* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CCoord* acs(valrarix.CCoord* accessorThis, double value, double refLat, double refLon);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CCoord* act(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRefSystem* acu(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint acv(valrarix.CNMEAServer* accessorThis, char* path, valrarix.CGeoidFile.FileTypes type, valrarix.CWString* errorMessage);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint acw(valrarix.CNMEAServer* accessorThis, char* path);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acx(valrarix.CNMEAServer* accessorThis, char* name);

   /// <summary>
   /// acy has two forms with different results. This one takes two CWString pointers and returns
   /// bool; the other takes a CRefSystem pointer and returns nothing. C# selects between them by
   /// argument types, and the return type plays no part.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool acy(valrarix.CNMEAServer* accessorThis, valrarix.CWString* errorMessage, valrarix.CWString* pathRegEx);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acy(valrarix.CNMEAServer* accessorThis, valrarix.CRefSystem* value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void acz(valrarix.CRefSystem* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRefSystem* ada(valrarix.CRefSystem* accessorThis, char* distrKey);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adb(valrarix.CNMEAServer* accessorThis, valrarix.CNMEAManager.TransModes mode, valrarix.RTCMEnums.FixModes rxFixMode);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adc(valrarix.CNMEAServer* accessorThis);

   /// <summary>
   /// ade and adn take the same server, port, mountpoint, user and password arguments. ade returns
   /// nothing, while adn returns a bool.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ade(valrarix.CNMEAServer* accessorThis, sbyte* server, ushort port, sbyte* mountpoint, sbyte* user, sbyte* password);

   /// <summary>
   /// adf, adg and adh all take a server and a ushort, so any of them accepts a call meant for
   /// another; only the names separate them.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adf(valrarix.CNMEAServer* accessorThis, ushort value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adg(valrarix.CNMEAServer* accessorThis, ushort value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adh(valrarix.CNMEAServer* accessorThis, ushort value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool adi(valrarix.CNMEAServer* accessorThis);

   /// <summary>
   /// Returns false when Heap.Get finds no NmeaServer. &amp;&amp; stops there, so neither
   /// CSerialMode.Data nor ForwardRtcm is called in that case. Otherwise the result is whatever
   /// ForwardRtcm returns.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NMEAServer_RouteRTCMtoSerial(valrarix.CNMEAServer* accessorThis, valrarix.CSerialMode* serial) { valrarix.NmeaServer s = valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis); return s != null && s.ForwardRtcm(valrarix.CSerialMode.Data(serial)); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adk(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adl(valrarix.CNMEAServer* accessorThis, char* path);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adm(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool adn(valrarix.CNMEAServer* accessorThis, sbyte* server, ushort port, sbyte* mountpoint, sbyte* user, sbyte* password);

   /// <summary>
   /// ado names its first parameter dummyThis rather than accessorThis. binary is passed as a
   /// one-byte bool.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint ado(valrarix.CNMEAServer* dummyThis, char* path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool binary);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool adp(valrarix.CNMEAServer* accessorThis, char* path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool binary);

   /// <summary>
   /// The ?. operator makes this a no-op when Heap.Get returns null, so a pointer with no
   /// NmeaServer behind it is ignored without an error.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe void NMEAServer_SetForwardToProvider(valrarix.CNMEAServer* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bUser, valrarix.CNMEARouter.ForwardHeight height) { valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis)?.ForwardToProvider(bUser, height); }

   /// <summary>
   /// Unlike SetForwardToProvider, this assigns through the Heap.Get result directly. The pointer
   /// must therefore resolve to an NmeaServer; a null result throws NullReferenceException.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe void NMEAServer_FormatRawData(valrarix.CNMEAServer* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value) { valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis).FormatRawData = value; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ads(valrarix.CNMEAServer* accessorThis, byte value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe byte adt(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adu(valrarix.CNMEAServer* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool adv(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void adw(valrarix.CNMEAServer* accessorThis);

   /// <summary>
   /// Returns false when Heap.Get finds no NmeaServer, without calling CDeviceCommand.Get.
   /// Otherwise the command pointer is turned into its managed form, and the SendCommand result is
   /// returned.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NMEAServer_SendCommand(valrarix.CNMEAServer* accessorThis, valrarix.CDeviceCommand* command, byte subVal) { valrarix.NmeaServer server = valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis); return server != null && server.SendCommand(valrarix.CDeviceCommand.Get(command)); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ady(valrarix.CDeviceCommand* command);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool adz(valrarix.CNMEAServer* accessorThis, char* command);

   /// <summary>
   /// Uses the Heap.Get result without a null test, so a pointer that resolves to no NmeaServer
   /// throws NullReferenceException. The result is what StartTcpIpReader returns for the data read
   /// from tcpip through CTcpIpMode.Data.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NMEAServer_StartTcpIpReader(valrarix.CNMEAServer* accessorThis, valrarix.CTcpIpMode* tcpip, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool save) { return valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis).StartTcpIpReader(valrarix.CTcpIpMode.Data(tcpip)); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aeb(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CTcpIpMode* aec(valrarix.CTcpIpMode* accessorThis, valrarix.CTcpIpMode* source);

   /// <summary>
   /// Has the same precondition as NMEAServer_StartTcpIpReader: the pointer must resolve to an
   /// NmeaServer, or NullReferenceException is thrown. The serial data comes from CSerialMode.Data.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NMEAServer_StartSerialReader(valrarix.CNMEAServer* accessorThis, valrarix.CSerialMode* serial) { return valrarix.Heap.Get<valrarix.NmeaServer>(accessorThis).StartSerialReader(valrarix.CSerialMode.Data(serial)); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aee(valrarix.CSerialMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CSerialMode* aef(valrarix.CSerialMode* accessorThis, valrarix.CSerialMode* source);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aeg(valrarix.CNMEAServer* accessorThis, char* command, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool waitReply, uint timeout);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aeh(valrarix.CNMEAServer* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool send);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aei(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aej(valrarix.CIpcNMEAServer* accessorThis, ushort value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.DeviceEnums.Sources aek(valrarix.CNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CIpcNMEAServer* ael(valrarix.CIpcNMEAServer* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aem(valrarix.CHttpErrorInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint aen(valrarix.CHttpErrorInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint aeo(valrarix.CHttpErrorInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aep(valrarix.CLicence* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicence* aeq(valrarix.CLicence* licence);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* aer(valrarix.CLicence* accessorThis);

   /// <summary>
   /// Forwards the licence pointer to CLicence.IsDemoExpired. The checks aet to aey below take no
   /// pointer and call the CLicence statics IsFull, IsPro, IsDemo, IsSignedUp, IsLocked and IsValid
   /// in that order.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool aes(valrarix.CLicence* accessorThis) { return valrarix.CLicence.IsDemoExpired(accessorThis); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aet() { return valrarix.CLicence.IsFull(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aeu() { return valrarix.CLicence.IsPro(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aev() { return valrarix.CLicence.IsDemo(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aew() { return valrarix.CLicence.IsSignedUp(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aex() { return valrarix.CLicence.IsLocked(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool aey() { return valrarix.CLicence.IsValid(); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* aez(valrarix.CLicence* accessorThis, valrarix.CLicInfo* lic, char* productKey);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* afa(valrarix.CLicence* accessorThis, valrarix.CLicInfo.LicApps app, uint check, char* productKey);

   /// <summary>
   /// parseError is a bool*. A C# bool occupies one byte in memory, so the pointer addresses a
   /// single byte.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* afb(valrarix.CLicence* accessorThis, valrarix.CLicInfo* lic, char* productKey, bool* parseError);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* afc(valrarix.CLicence* accessorThis, valrarix.CLicInfo* lic, valrarix.CLicInfo.Status status, char* productKey);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool afd(valrarix.CAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool afe(valrarix.CWString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aff(valrarix.CLicInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* afg(valrarix.CLicInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* zv(valrarix.CWString* accessorThis, char* a);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CLicInfo* afh(valrarix.CLicence* accessorThis, valrarix.CLicInfo.LicApps app, uint check, char* productKey);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool afi(valrarix.CLicence* accessorThis, valrarix.CAString* productKey);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void afj(valrarix.CHttpErrorInfo* accessorThis, uint code, sbyte* text, uint length);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aab(valrarix.CAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void afk(valrarix.CLicInfo* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* afl(valrarix.CArrayList* accessorThis, valrarix.CArrayList.CBaseConstIterator* iterator);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayList.CBaseConstIterator* afm(valrarix.CArrayList* accessorThis, valrarix.CArrayList.CBaseConstIterator* iterator);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint afn(valrarix.CAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* aac(valrarix.CAString* accessorThis, char* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* afo(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* afp(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* afq(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* afr(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* afs(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aft(valrarix.CModemAPN* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool afu(valrarix.CArrayList* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.cn* afv(valrarix.CModemAPNTable* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CModemAPNTable* afw(valrarix.CModemAPNTable* accessorThis);

   /// <summary>
   /// afx is declared without unsafe because it takes only an enum and a uint, no pointers.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern bool afx(valrarix.NMEAEnums.Types type, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe byte afy(sbyte* header);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint afz(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aga(valrarix.CNMEAString* accessorThis, valrarix.CAString* text, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool check);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe byte agb(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.NMEAEnums.Sources agc(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* agd(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* age(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool agf(valrarix.CNMEAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEAString* agg(valrarix.CNMEAString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEAString* agg(valrarix.CNMEAString* accessorThis, valrarix.CNMEAString* str);

   /// <summary>
   /// Each error accessor from here down passes a fixed number to CNOVString.StatusBit, counting
   /// down from 23 here to 0 in NOVString_ErrorStatus. That number is the only thing separating one
   /// accessor from the next.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorOscillator(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 23); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorClockModel(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 22); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorClockSteering(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 21); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorPositionFIX(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 20); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorPosition(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 19); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorAlmanac(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 18); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorIMUCommunication(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 17); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorResetINS(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 16); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorJammerDetected(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 15); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorOutOfRangeAGC(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 14); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorAuxOverrun(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 13); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorInputOverrun(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 12); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorLinkOverrun(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 11); }

   /// <summary>
   /// No accessor here passes 9 or 10; the sequence goes 11 in NOVString_ErrorLinkOverrun, then 8
   /// here.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorCOMOverrun(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 8); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorOverloadCPU(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 7); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorShortCircuit(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 6); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorDisconnected(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 5); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorLNA(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 4); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorAntennaPower(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 3); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorVoltage(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 2); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorTemperature(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 1); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_ErrorStatus(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.StatusBit(accessorThis, 0); }

   /// <summary>
   /// Each getter from here on calls CNOVString.Get again and reads one property, so reading
   /// several fields of the same string takes one lookup per field.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint NOVString_GetReceiverStatus(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).ReceiverStatus; }

   /// <summary>
   /// The cast narrows PosUpdTime to ushort. In the default unchecked context, an integer such as
   /// 70000 keeps only its low 16 bits and comes back as 4464.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe ushort NOVString_GetPosUpdTime(valrarix.CNOVString* accessorThis) { return (ushort)valrarix.CNOVString.Get(accessorThis).PosUpdTime; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint NOVString_GetExtStatus(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).ExtStatus; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevAzimuth(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevAzimuth; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevPitch(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevPitch; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevRoll(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevRoll; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevVeloUp(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevVeloUp; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevVeloEast(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevVeloEast; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevVeloNorth(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevVeloNorth; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevAltitude(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevAltitude; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevLongitude(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevLongitude; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe float NOVString_GetDevLatitude(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).DevLatitude; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetAzimuth(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).Azimuth; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetPitch(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).Pitch; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetRoll(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).Roll; }

   /// <summary>
   /// Unlike the neighbouring getters, this goes through CNOVString.GetSpeed with the pointer and
   /// forceLegacy. The flag arrives as a one-byte bool.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetSpeed(valrarix.CNOVString* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool forceLegacy) { return valrarix.CNOVString.GetSpeed(accessorThis, forceLegacy); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetVeloUp(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).VeloUp; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetVeloEast(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).VeloEast; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe double NOVString_GetVeloNorth(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).VeloNorth; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEATime* ahw(valrarix.CNOVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.CCoordWGS84* NOVString_GetPosition(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).Position; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool NOVString_HasPosition(valrarix.CNOVString* accessorThis) { return valrarix.CNOVString.Get(accessorThis).HasPosition; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNOVString.NovTypes ahz(valrarix.CNOVString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNOVString* aia(valrarix.CNOVString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNOVString* aia(valrarix.CNOVString* accessorThis, valrarix.CNOVString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe short aib(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aic(valrarix.CNtripSource* accessorThis);

   /// <summary>
   /// Two forms forward to CNtripTable.loadCasters, one with a char* mountpoint and one without.
   /// Both return the NativeCasterList pointer that loadCasters gives back.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.NativeCasterList* NtripTable_LoadCasters(valrarix.CNtripTable* accessorThis, char* mountpoint) { return valrarix.CNtripTable.loadCasters(accessorThis, mountpoint); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.NativeCasterList* NtripTable_LoadCasters(valrarix.CNtripTable* accessorThis) { return valrarix.CNtripTable.loadCasters(accessorThis); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte aie(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte aif(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aig(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aih(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aii(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aij(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aik(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* ail(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aim(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* ain(valrarix.CNtripSource* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe sbyte* aio(valrarix.CNtripSource* accessorThis);

   /// <summary>
   /// aip also returns a NativeCasterList pointer, but it takes its mountpoint as sbyte* and adds a
   /// ushort crsId, unlike the char* form of NtripTable_LoadCasters.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.NativeCasterList* aip(valrarix.CNtripTable* accessorThis, sbyte* mountpoint, ushort crsId);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNtripTable* aiq(valrarix.CNtripTable* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void air(valrarix.CPTLString* accessorThis, valrarix.NMEAEnums.Types type);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ais(valrarix.CPTLString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool ait(valrarix.CGGAString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aiu(valrarix.CPTLString* accessorThis, short* baseLength, short* roverLength, int* deltaEle);

   /// <summary>
   /// PTLString_GetRTCMFixMode and PTLString_GetLocalCoord read one property from CPTLString.Get on
   /// each call. PTLString_GetGGAStringSource instead forwards the pointer to
   /// CPTLString.GetGGAStringSource.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.RTCMEnums.FixModes PTLString_GetRTCMFixMode(valrarix.CPTLString* accessorThis) { return valrarix.CPTLString.Get(accessorThis).FixMode; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.CCoord* PTLString_GetLocalCoord(valrarix.CPTLString* accessorThis) { return valrarix.CPTLString.Get(accessorThis).LocalCoord; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe valrarix.CGGAString* PTLString_GetGGAStringSource(valrarix.CPTLString* accessorThis) { return valrarix.CPTLString.GetGGAStringSource(accessorThis); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CPTLString* aiy(valrarix.CPTLString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CPTLString* aiy(valrarix.CPTLString* accessorThis, valrarix.CPTLString* str);

   /// <summary>
   /// aiz takes two iterators and no receiver and returns a one-byte bool. ajb takes the same pair
   /// of parameters but returns an iterator pointer.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool aiz(valrarix.CArrayMap.CConstIterator* a, valrarix.CArrayMap.CConstIterator* b);

   /// <summary>
   /// aja and ajd share one signature, an iterator in and an iterator out, so only the name
   /// separates them.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayMap.CConstIterator* aja(valrarix.CArrayMap.CConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayMap.CConstIterator* ajb(valrarix.CArrayMap.CConstIterator* a, valrarix.CArrayMap.CConstIterator* b);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ajc(valrarix.CArrayMap.CConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArrayMap.CConstIterator* ajd(valrarix.CArrayMap.CConstIterator* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CArraySet* aje(valrarix.CArraySet* accessorThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool caseSenitive, uint capacity);

   /// <summary>
   /// new string(char*) copies characters up to the first null terminator, and a null path gives an
   /// empty string. When Heap.Get finds no RefSysManager, ?. yields null and ?? turns it into
   /// false.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool RefSystemManager_SetActiveSystem(valrarix.CRefSystemManager* accessorThis, char* path) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Select(new string(path)) ?? false; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRefSystem* ajg(valrarix.CRefSystemManager* accessorThis);

   /// <summary>
   /// With no RefSysManager, ?. yields null, and null != null is false. Otherwise the result is
   /// true exactly when Active is set.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool RefSystemManager_HasActiveSystem(valrarix.CRefSystemManager* accessorThis) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Active != null; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aji(valrarix.CRefSystemManager* accessorThis, valrarix.cv.ConstIterator* iterator, valrarix.CRefSystem* refSystem);

   /// <summary>
   /// ajj and ajk share one signature on CRefSystemManager, so only the name separates them.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.cv.ConstIterator* ajj(valrarix.CRefSystemManager* accessorThis, valrarix.cv.ConstIterator* iterator);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.cv.ConstIterator* ajk(valrarix.CRefSystemManager* accessorThis, valrarix.cv.ConstIterator* iterator);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint ajl(valrarix.CRefSystemManager* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ajm(valrarix.CRefSystemManager* accessorThis, valrarix.cu* list);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool ajn(valrarix.CWString* a, valrarix.CWString* b, uint flags);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ajo(valrarix.CArraySet* accessorThis);

   /// <summary>
   /// Returns the code from FetchByEPSG, or ErrorTexts.INVALID_ARG when the native pointer resolves
   /// to no RefSysManager. LoadAddOnSystems, SaveSystems and LoadSystems use the same fallback.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint RefSystemManager_FetchByEPSG(valrarix.CRefSystemManager* accessorThis, uint number) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.FetchByEPSG(number) ?? valrarix.ErrorTexts.INVALID_ARG; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool ajq(valrarix.CRefSystemManager* accessorThis, valrarix.CWString* name, valrarix.CRefSystem* value);

   /// <summary>
   /// A missing RefSysManager makes this a no-op through ?..
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe void RefSystemManager_ClearSystems(valrarix.CRefSystemManager* accessorThis) { valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Clear(); }

   /// <summary>
   /// Calls Load with true. LoadSystems calls the same Load with false, so that flag is the only
   /// difference between the two.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint RefSystemManager_LoadAddOnSystems(valrarix.CRefSystemManager* accessorThis, char* name) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Load(new string(name), true) ?? valrarix.ErrorTexts.INVALID_ARG; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint RefSystemManager_SaveSystems(valrarix.CRefSystemManager* accessorThis, char* filename) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Save(new string(filename)) ?? valrarix.ErrorTexts.INVALID_ARG; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe uint RefSystemManager_LoadSystems(valrarix.CRefSystemManager* accessorThis, char* filename) { return valrarix.Heap.Get<valrarix.RefSysManager>(accessorThis)?.Load(new string(filename), false) ?? valrarix.ErrorTexts.INVALID_ARG; }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRefSystemManager* ajv(valrarix.CRefSystemManager* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double ajw(valrarix.CCoordWGS84* from, valrarix.CCoordWGS84* to);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double yr(valrarix.CAngle* value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint ajx(valrarix.CRefSystem* accessorThis, valrarix.CCoordWGS84* geo, valrarix.CAngle* meridianConvergence);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CCoordWGS84* yz(valrarix.CCoordWGS84* accessorThis, double lat, double lon, double ele);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAngle* yt(valrarix.CAngle* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CProjectionSystem* ajy(valrarix.CRefSystem* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CProjectionSystem.Types ajz(valrarix.CProjectionSystem* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aka(valrarix.CRefSystem* accessorThis, valrarix.CWString* name);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* akb(valrarix.CRefSystem* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CWString* akc(valrarix.CRefSystem* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRefSystem* ada(valrarix.CRefSystem* accessorThis, valrarix.CRefSystem* refSystem);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float akd(valrarix.CRMCString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float ake(valrarix.CRMCString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float akf(valrarix.CRMCString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe float akg(valrarix.CRMCString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CNMEATime* akh(valrarix.CRMCString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRMCString* aki(valrarix.CRMCString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CRMCString* aki(valrarix.CRMCString* accessorThis, valrarix.CRMCString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* akj(valrarix.CDeviceMode* accessorThis, valrarix.CWString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void akk(valrarix.CDeviceMode* accessorThis, valrarix.CDeviceMode.FlowCtrls value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceMode.FlowCtrls akl(valrarix.CDeviceMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void akm(valrarix.CDeviceMode* accessorThis, valrarix.CDeviceMode.Parities value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceMode.Parities akn(valrarix.CDeviceMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ako(valrarix.CDeviceMode* accessorThis, valrarix.CDeviceMode.StopBits value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceMode.StopBits akp(valrarix.CDeviceMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void akq(valrarix.CDeviceMode* accessorThis, byte value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CDeviceMode.DataBits akr(valrarix.CDeviceMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aks(valrarix.CDeviceMode* accessorThis, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint akt(valrarix.CDeviceMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aku(valrarix.CSerialMode* accessorThis, char* port);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* akv(valrarix.CSerialMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool akw(valrarix.CSerialMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CSerialMode* aef(valrarix.CSerialMode* accessorThis);

   /// <summary>
   /// LocalFree returns NULL on success and returns the handle it was given on failure. Because
   /// SetLastError is set, the error code can then be read with Marshal.GetLastWin32Error.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("KERNEL32.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* LocalFree(void* hMem);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* akx(ulong size);

   /// <summary>
   /// memmove copies count bytes and, unlike memcpy, gives the correct result when the two ranges
   /// overlap. It returns destination.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("vcruntime140.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* memmove(void* destination, void* source, ulong count);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void zu(void* pointer);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void aky(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool akz(valrarix.CTcpIpMode* accessorThis, char* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* ala(valrarix.CTcpIpMode* accessorThis, valrarix.CWString* target);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void alb(valrarix.CTcpIpMode* accessorThis, uint value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint alc(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ald(valrarix.CTcpIpMode* accessorThis, ushort value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ushort ale(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void alf(valrarix.CTcpIpMode* accessorThis, char* value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* alg(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void alh(valrarix.CTcpIpMode* accessorThis, char* value);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe char* ali(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern unsafe bool alj(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CTcpIpMode* aec(valrarix.CTcpIpMode* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void alk(valrarix.CLogger.LogLevel a, sbyte* b, uint c, sbyte* d, sbyte* format);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern bool all();

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static void Logger_SetLevel(valrarix.CLogger.LogLevel maxLogLevel) { valrarix.CLogger.SetLevel(maxLogLevel); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static void Logger_Stop() { valrarix.CLogger.Stop(); }

   /// <summary>
   /// length is only compared with 0. The text is read by new string up to its null terminator, not
   /// by length, and 0 != length gives true for any non-zero value: 5 and 1 both give true, and 0
   /// gives false.
   /// </summary>
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static unsafe void Logger_Open(char* text, uint length) { valrarix.CLogger.Open(new string(text), 0 != length); }

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.TEsfAlignment* alp(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.TEsfDynamics* alq(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.TEsfStatus* alr(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.NavPvt* als(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.TNavAttitude* alt(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.TNavStatus* alu(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString.UbxType alv(valrarix.CUBXString* accessorThis);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString* alw(valrarix.CUBXString* accessorThis, sbyte* chars);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CUBXString* alw(valrarix.CUBXString* accessorThis, valrarix.CUBXString* str);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe valrarix.CAString* alx(valrarix.CAString* accessorThis, sbyte* chars);

   /// <summary>
   /// WlanFreeMemory releases memory allocated by the Wlan functions, such as the lists from
   /// WlanEnumInterfaces and WlanGetAvailableNetworkList. That memory must not be passed to
   /// LocalFree or delete.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("wlanapi.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void WlanFreeMemory(void* pMemory);

   /// <summary>
   /// Returns 0 on success and writes the list pointer through ppAvailableNetworkList; that list
   /// must later be released with WlanFreeMemory. pReserved must be null.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("wlanapi.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint WlanGetAvailableNetworkList(void* hClientHandle, _GUID* pInterfaceGuid, uint dwFlags, void* pReserved, _WLAN_AVAILABLE_NETWORK_LIST** ppAvailableNetworkList);

   /// <summary>
   /// StringFromGUID2 writes the brace-enclosed GUID text into lpsz and returns the character count
   /// including the terminator. It returns 0 when cchMax is too small; 39 characters are enough.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("ole32.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe int StringFromGUID2(_GUID* rguid, char* lpsz, int cchMax);

   /// <summary>
   /// Returns 0 on success and writes the interface list through ppInterfaceList; that list must be
   /// released with WlanFreeMemory. pReserved must be null.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("wlanapi.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint WlanEnumInterfaces(void* hClientHandle, void* pReserved, _WLAN_INTERFACE_INFO_LIST** ppInterfaceList);

   /// <summary>
   /// Closes a client handle opened by WlanOpenHandle. pReserved must be null.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("wlanapi.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint WlanCloseHandle(void* hClientHandle, void* pReserved);

   /// <summary>
   /// Returns 0 on success, writing the negotiated API version to pdwNegotiatedVersion and the
   /// client handle to phClientHandle. That handle must be closed with WlanCloseHandle.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("wlanapi.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe uint WlanOpenHandle(uint dwClientVersion, void* pReserved, uint* pdwNegotiatedVersion, void** phClientHandle);

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* _getFiberPtrId();

   /// <summary>
   /// _cexit runs the CRT exit-time cleanup without ending the process. ShutdownNative calls it
   /// only while NativeStartupDone is set.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("ucrtbase.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern void _cexit();

   /// <summary>
   /// Suspends the calling thread for dwMilliseconds; a value of 0 gives up the rest of the current
   /// time slice.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("KERNEL32.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern void Sleep(uint dwMilliseconds);

   /// <summary>
   /// abort ends the process abnormally without running exit cleanup.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("ucrtbase.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern void abort();

   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern void __security_init_cookie();

   [System.Runtime.InteropServices.DllImport("vcruntime140.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

   [System.Runtime.InteropServices.DllImport("vcruntime140.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void** __current_exception_context();

   /// <summary>
   /// terminate ends the process through the current terminate handler, which calls abort by
   /// default.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("ucrtbase.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern void terminate();

   [System.Runtime.InteropServices.DllImport("vcruntime140.dll", PreserveSig = true, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [System.Runtime.CompilerServices.MethodImpl(((System.Runtime.CompilerServices.MethodImplOptions)(0)))]
   [System.Security.SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void** __current_exception();
   /// <summary>
   /// Returns true only when te, given the ASCII bytes of data and the key bytes produced by td
   /// from licKey, returns true. It returns false for null or empty data or licKey, and when td
   /// returns null.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool tc(CoreNET.CGSSimpleRSA* rsaThis, string data, string licKey, string appVersion)
   {
      // All four conditions must hold, so null and empty strings are both rejected before any
      // decoding, and a null licKey never reaches Replace.
      if (null != data && null != licKey && 0 != data.Length && 0 != licKey.Length)
      {
         byte[] key;
         int x;
         int nLength;
         byte[] newKey;
         string @as = "";
         // The key text is decoded only after tabs and dashes are removed, so a grouped key such as
         // "AB-CD" and "ABCD" decode alike.
         key = td(rsaThis, licKey.Replace(((char)9).ToString(), @as).Replace("-", @as));
         // A null from td ends the check with false before any byte is inspected.
         if (null == key)
         {
            return false;
         }
         nLength = key.Length;
         // When the last byte is above 127, a copy one byte longer is built with 0 at the end. For
         // example, {0x12, 0x9A} becomes {0x12, 0x9A, 0x00}, while {0x12, 0x7F} is passed on
         // unchanged.
         if (key[nLength - 1] > 127)
         {
            newKey = new byte[nLength + 1];
            x = 0;
            if (0 < nLength)
            {
               do
               {
                  newKey[x] = key[x];
                  x = x + 1;
               }
               while (x < nLength);
            }

            newKey[nLength] = 0;
            key = newKey;
         }

         // Encoding.ASCII maps every character outside 0 to 127 to '?', so two data strings that
         // differ only in such characters give te the same bytes.
         if (true == te(rsaThis, System.Text.Encoding.ASCII.GetBytes(data), key))
         {
            _ = (null != appVersion);
            return true;
         }

         return false;
      }

      return false;
   }
   /// <summary>
   /// Folds a byte array into a 32-bit value. It starts from 2166136261 and, for each byte in
   /// order, multiplies the running value by 16777619 with 32-bit wrap-around and then XORs in the
   /// byte. An empty array returns 2166136261 unchanged; a null array throws NullReferenceException
   /// at pBytes.Length.
   /// </summary>
   internal static unsafe uint tf(CoreNET.CGSSimpleRSA* rsaThis, byte[] pBytes)
   {
      int x;
      uint val = 2166136261;
      x = 0;
      int length = pBytes.Length;
      if (0 < length)
      {
         do
         {
            // Multiplication binds tighter than ^, so the old value is multiplied first and the
            // byte is XORed in after. For the single byte 0x41, 2166136261 * 16777619 wraps to
            // 84696351 (0x050C5D1F), and XOR with 0x41 gives 84696414 (0x050C5D5E).
            val = pBytes[x] ^ val * 16777619u;
            x = x + 1;
         }
         while (x < length);
      }

      return val;
   }
   /// <summary>
   /// Reads the GCHandle stored in the first 8 bytes of the slot and returns its target as a
   /// string, the same way StringHandle_Get does. A null target comes back as null, and a target of
   /// another type throws InvalidCastException. A slot already zeroed by StringHandle_Free fails in
   /// the GCHandle conversion with InvalidOperationException.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe string StringHandle_Target(StringHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      return ((string)handle.Target);
   }
   /// <summary>
   /// Releases the handle and writes 0 into the slot. A second Free on the same slot then fails in
   /// the conversion from 0 instead of releasing one handle twice.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void StringHandle_Free(StringHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Free();
      *((long*)h) = 0;
   }
   /// <summary>
   /// Returns the handle's target cast to ValueType, which is a boxed struct or null. The cast
   /// throws InvalidCastException if the target was set to a reference type.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe System.ValueType ValueHandle_Get(ValueHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      return ((System.ValueType)handle.Target);
   }
   /// <summary>
   /// Replaces the target of the existing handle at h without allocating a new one. It returns h so
   /// calls can be chained. The slot must already hold a live handle, as set by an allocator such
   /// as vu or StringHandle_Alloc.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe ValueHandle* ValueHandle_Set(ValueHandle* h, System.ValueType val)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      // Only the target changes. The handle value in the slot stays the same, so any other copy of
      // that slot value sees the new target too.
      handle.Target = val;
      return h;
   }
   /// <summary>
   /// Releases the value handle at h and clears the slot, following the same one-release rule as
   /// StringHandle_Free.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void ValueHandle_Free(ValueHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Free();
      *((long*)h) = 0;
   }
   internal static unsafe void NMEADataListener_OnZDA(CoreNET.CNMEADataListener* listener, valrarix.CZDAString* zda)
   {
   }
   /// <summary>
   /// Uses the same slot layout as the string and value handles: the handle is read from the first
   /// 8 bytes, and its target is cast to IpcNMEAClient, or null if none was set.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe CoreNET.IpcNMEAClient IpcClientHandle_Get(IpcClientHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      return ((CoreNET.IpcNMEAClient)handle.Target);
   }
   /// <summary>
   /// Frees the client handle and zeroes the slot. After this, IpcClientHandle_Get on the same slot
   /// throws instead of returning a stale client.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   [System.Security.SecurityCritical]
   internal static unsafe void IpcClientHandle_Free(IpcClientHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Free();
      *((long*)h) = 0;
   }
   /// <summary>
   /// Releases the callback slot only when it holds a non-zero value, so an unset or
   /// already-cleared slot is ignored. The same rule applies to the overloads for the other slot types.
   /// </summary>
   internal static unsafe void ReleaseCallbackSlot(valrarix.bk* h)
   {
      ulong value;
      // The first 8 bytes are read as a long and reinterpreted as ulong, so any non-zero bit
      // pattern, including one with the top bit set, is passed to vb. The slot is not cleared
      // afterwards, so a second call on the same slot passes the same value again.
      value = (ulong)(*((long*)h));
      if (0 != value)
      {
         vb(value);
      }
   }
   /// <summary>
   /// Same release rule as ReleaseCallbackSlot, for the bl slot type.
   /// </summary>
   internal static unsafe void ReleaseCallbackSlot(valrarix.bl* h)
   {
      ulong value;
      value = (ulong)(*((long*)h));
      if (0 != value)
      {
         vb(value);
      }
   }
   /// <summary>
   /// Same release rule as ReleaseCallbackSlot, for the bm slot type.
   /// </summary>
   internal static unsafe void ReleaseCallbackSlot(valrarix.bm* h)
   {
      ulong value;
      value = (ulong)(*((long*)h));
      if (0 != value)
      {
         vb(value);
      }
   }
   /// <summary>
   /// Same release rule as ReleaseCallbackSlot, for the bn slot type.
   /// </summary>
   internal static unsafe void ReleaseCallbackSlot(valrarix.bn* h)
   {
      ulong value;
      value = (ulong)(*((long*)h));
      if (0 != value)
      {
         vb(value);
      }
   }
   /// <summary>
   /// Same release rule as ReleaseCallbackSlot, for the bo slot type.
   /// </summary>
   internal static unsafe void ReleaseCallbackSlot(valrarix.bo* h)
   {
      ulong value;
      value = (ulong)(*((long*)h));
      if (0 != value)
      {
         vb(value);
      }
   }
   /// <summary>
   /// Returns the Licence held by the handle in the slot, or null when the target is null, as it is
   /// right after vu.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe CoreNET.Licence vr(LicenceGcHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      return ((CoreNET.Licence)handle.Target);
   }
   /// <summary>
   /// Mirrors ValueHandle_Set for Licence objects: only the target changes, and the slot must
   /// already hold a handle from vu.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe LicenceGcHandle* vs(LicenceGcHandle* h, CoreNET.Licence licence)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Target = ((object)licence);
      return h;
   }
   /// <summary>
   /// Frees the licence handle and zeroes the slot. After this, vr and vs on the slot throw until
   /// vu allocates a new handle.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void vt(LicenceGcHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Free();
      *((long*)h) = 0;
   }
   /// <summary>
   /// Allocates a Normal GCHandle with a null target and writes its value into the slot,
   /// overwriting whatever was there. A handle already in the slot is not freed first, so vt must
   /// run before a slot is reused.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   [System.Security.SecuritySafeCritical]
   internal static unsafe LicenceGcHandle* vu(LicenceGcHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      handle = System.Runtime.InteropServices.GCHandle.Alloc((object)null);
      pointer = ((System.IntPtr)(handle));
      *((long*)h) = (long)pointer;
      return h;
   }
   /// <summary>
   /// Wraps both the original failure and the one raised during cleanup in a
   /// ModuleLoadExceptionHandlerException and throws it, so it never returns. CleanupFailedLoad
   /// passes null as nestedException when the second throw was not a System.Exception.
   /// </summary>
   internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
   {
      CrtImplementationDetails.ModuleLoadExceptionHandlerException exception;
      exception = new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
      throw exception;
   }
   /// <summary>
   /// Both ThrowModuleLoadException overloads always throw a ModuleLoadException; the second one
   /// keeps innerException as the cause.
   /// </summary>
   internal static void ThrowModuleLoadException(string errorMessage)
   {
      CrtImplementationDetails.ModuleLoadException exception;
      exception = new CrtImplementationDetails.ModuleLoadException(errorMessage);
      throw exception;
   }
   internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
   {
      CrtImplementationDetails.ModuleLoadException exception;
      exception = new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
      throw exception;
   }
   /// <summary>
   /// Registers handler to run when the module is uninitialized. RegisterUnloadHandler uses it to
   /// hook DomainUnload.
   /// </summary>
   internal static void RegisterModuleUninitializer(System.EventHandler handler)
   {
      CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
   }
   /// <summary>
   /// A __scrt_native_dllmain_reason value above 1 gives true; 0 or 1 gives false.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool __scrt_is_safe_for_managed_code()
   {
      return __scrt_native_dllmain_reason > 1;
   }
   /// <summary>
   /// Returns 0 whatever cookie holds; its only other work is GC.KeepAlive on a boxed int.MaxValue.
   /// Its int(void*) shape matches ShutdownNative.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe int DoNothing(void* cookie)
   {
      System.GC.KeepAlive(int.MaxValue);
      return 0;
   }
   /// <summary>
   /// True in either of two cases: xa() holds while StartupRunning is false, or xb() holds while
   /// ManagedStartupDone is false and __scrt_current_native_startup_state is still uninitialized.
   /// Short-circuiting means xb is called only when the first case is false, and StartupRunning is
   /// read only when xa() is true.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool NeedsInitialization()
   {
      return (xa() && !StartupRunning) || (xb() && !ManagedStartupDone && __scrt_native_startup_state.uninitialized == __scrt_current_native_startup_state);
   }
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool IsReady()
   {
      return Ready;
   }
   /// <summary>
   /// Each Reset method here puts one static back to its starting value: 0, false or
   /// Progress.NotStarted.
   /// </summary>
   internal static void ResetActiveLoads()
   {
      ActiveLoads = 0;
   }
   /// <summary>
   /// Clears the shutdown-started flag, so DomainUnload can run its cleanup again.
   /// </summary>
   internal static void ResetShutdownStarted()
   {
      ShutdownStarted = 0;
   }
   internal static void ResetRegistered()
   {
      Registered = false;
   }
   internal static void ResetUnloadProgress()
   {
      UnloadProgress = CrtImplementationDetails.Progress.NotStarted;
   }
   internal static void ResetInitProgress()
   {
      InitProgress = CrtImplementationDetails.Progress.NotStarted;
   }
   internal static void ResetDomainProgress()
   {
      DomainProgress = CrtImplementationDetails.Progress.NotStarted;
   }
   internal static void ResetLoadProgress()
   {
      LoadProgress = CrtImplementationDetails.Progress.NotStarted;
   }
   /// <summary>
   /// Stores the default-appdomain failure message before calling xe, so an exception from xe
   /// leaves this text as the current message that StringHandle_Get returns. The block must already
   /// hold a handle from LanguageSupport_Create.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* languageSupport)
   {
      StringHandle_Set(((StringHandle*)languageSupport), "The C++ module failed to load while attempting to initialize the default appdomain.\n");
      xe();
   }
   /// <summary>
   /// The message is set before registering, so a failure in registration is reported with this
   /// text. DomainUnload then runs on module uninitialization.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   [System.Security.SecurityCritical]
   internal static unsafe void RegisterUnloadHandler(CrtImplementationDetails.LanguageSupport* languageSupport)
   {
      StringHandle_Set(((StringHandle*)languageSupport), "The C++ module failed to load during registration for the unload events.\n");
      RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
   }
   /// <summary>
   /// Runs the app exit callbacks. DomainUnload and CleanupFailedLoad call it before the final xv.
   /// </summary>
   [System.Security.SecurityCritical]
   internal static void RunAppExitCallbacks()
   {
      _app_exit_callback();
   }
   /// <summary>
   /// Runs _exit_callback first, then marks startup as no longer running. _cexit and the reset of
   /// the native startup state run only while NativeStartupDone is set, so a second call after that
   /// reset skips _cexit. ManagedStartupDone is cleared in every case, and the result is always 0.
   /// </summary>
   [System.Security.SecurityCritical]
   internal static unsafe int ShutdownNative(void* cookie)
   {
      _exit_callback();
      StartupRunning = false;
      if (NativeStartupDone)
      {
         _cexit();
         __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
         NativeStartupDone = false;
      }

      ManagedStartupDone = false;
      return 0;
   }
   /// <summary>
   /// With ActiveLoads non-zero and the flag claimed, this decrements PendingCount, runs the app
   /// exit callbacks, and calls xv only when the count reached 0. For example, with PendingCount at
   /// 2 the callbacks run and the count drops to 1, but xv waits for a later decrement.
   /// PrePrepareMethod has the method prepared ahead of time for constrained execution.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Runtime.ConstrainedExecution.PrePrepareMethod]
   [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
   internal static void DomainUnload(object sender, System.EventArgs e)
   {
      // Interlocked.Exchange returns the old value, so only the first caller sees 0. Later or
      // concurrent events skip the cleanup until ResetShutdownStarted resets the flag.
      if ((ActiveLoads != 0) && (System.Threading.Interlocked.Exchange(ref ShutdownStarted, 1) == 0))
      {
         bool iDomainAssembliesInitialized;
         // PendingCount is shared with InitializeModule, which increments it, and
         // CleanupFailedLoad, which decrements it on failure. Testing for 0 after the decrement
         // decides whether this call is the last one.
         iDomainAssembliesInitialized = (System.Threading.Interlocked.Decrement(ref PendingCount) == 0);
         RunAppExitCallbacks();
         if (iDomainAssembliesInitialized)
         {
            xv();
         }
      }
   }
   /// <summary>
   /// Undoes InitializeModule's PendingCount increment after a failed load. Any exception raised
   /// during this cleanup is rethrown through ThrowNestedModuleLoadException together with the
   /// original failure, so this method never returns normally after a nested failure.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
   internal static unsafe void CleanupFailedLoad(CrtImplementationDetails.LanguageSupport* languageSupport, System.Exception innerException)
   {
      try
      {
         bool iDomainAssembliesInitialized;
         // Mirrors the decrement in DomainUnload. It must be paired with exactly one earlier increment, or
         // PendingCount goes wrong for later loads.
         iDomainAssembliesInitialized = (System.Threading.Interlocked.Decrement(ref PendingCount) == 0);
         RunAppExitCallbacks();
         if (iDomainAssembliesInitialized)
         {
            xv();
         }
      }
      catch (System.Exception nestedException)
      {
         // innerException is the load failure. The cleanup failure is added beside it, so neither
         // is lost.
         ThrowNestedModuleLoadException(innerException, nestedException);
      }
      catch
      {
         // The untyped catch takes throws that are not System.Exception. These have no object to
         // pass, so null is given as the nested exception.
         ThrowNestedModuleLoadException(innerException, null);
      }
   }
   /// <summary>
   /// Allocates the string handle that the LanguageSupport block uses for error messages. It must
   /// run before InitializeModule, InitializeDefaultAppDomain or RegisterUnloadHandler store a message.
   /// </summary>
   [System.Security.SecurityCritical]
   internal static unsafe CrtImplementationDetails.LanguageSupport* LanguageSupport_Create(CrtImplementationDetails.LanguageSupport* languageSupport)
   {
      StringHandle_Alloc(((StringHandle*)languageSupport));
      return languageSupport;
   }
   /// <summary>
   /// Frees the message handle allocated by LanguageSupport_Create. After this, reading the message
   /// handle is invalid.
   /// </summary>
   [System.Security.SecurityCritical]
   internal static unsafe void LanguageSupport_Free(CrtImplementationDetails.LanguageSupport* languageSupport)
   {
      StringHandle_Free(((StringHandle*)languageSupport));
   }
   /// <summary>
   /// Runs the load steps inside a constrained region so that the PendingCount increment and the
   /// flag recording it cannot be separated. On any failure, it undoes the increment through
   /// CleanupFailedLoad if the increment happened, then throws a ModuleLoadException carrying the
   /// current message from the LanguageSupport block.
   /// </summary>
   [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void InitializeModule(CrtImplementationDetails.LanguageSupport* languageSupport)
   {
      bool incrementedAssemblyInitializing;
      incrementedAssemblyInitializing = false;
      // PrepareConstrainedRegions has the catch and finally code of the following try prepared
      // ahead of time, and a thread abort does not interrupt that finally.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         StringHandle_Set(((StringHandle*)languageSupport), "The C++ module failed to load.\n");
         System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
         // The try is empty. Placing the increment in the finally means a thread abort cannot land
         // between the increment and setting incrementedAssemblyInitializing.
         try
         {
         }
         finally
         {
            System.Threading.Interlocked.Increment(ref PendingCount);
            incrementedAssemblyInitializing = true;
         }

         // xs can replace the message through StringHandle_Set, for example through
         // InitializeDefaultAppDomain or RegisterUnloadHandler, so the exception below reports the
         // most specific stage reached.
         xs(languageSupport);
      }
      catch (System.Exception exception)
      {
         // The flag prevents a decrement when the failure came before the increment, for example
         // from StringHandle_Set. Without it, PendingCount would drop below its true value.
         if (incrementedAssemblyInitializing)
         {
            CleanupFailedLoad(languageSupport, exception);
         }
         // If CleanupFailedLoad itself fails, it throws the nested exception and this line is not
         // reached. Otherwise the message read here is the last one stored before the failure.
         ThrowModuleLoadException(StringHandle_Get(((StringHandle*)languageSupport)), exception);
      }
      catch
      {
         // Catches throws that are not System.Exception; they have no object to wrap, so null goes
         // in as the inner exception.
         if (incrementedAssemblyInitializing)
         {
            CleanupFailedLoad(languageSupport, null);
         }
         ThrowModuleLoadException(StringHandle_Get(((StringHandle*)languageSupport)), null);
      }
   }
   /// <summary>
   /// Returns the string held by the handle in the slot. InitializeModule reads its failure message
   /// through this, so LanguageSupport_Free must not free the slot before that read.
   /// </summary>
   [System.Security.SecuritySafeCritical]
   internal static unsafe string StringHandle_Get(StringHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      return ((string)handle.Target);
   }
   /// <summary>
   /// Replaces the string held by the existing handle at h without allocating. The handle must
   /// already exist, as allocated by StringHandle_Alloc.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe StringHandle* StringHandle_Set(StringHandle* h, string val)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      pointer = (System.IntPtr)(*((long*)h));
      handle = ((System.Runtime.InteropServices.GCHandle)pointer);
      handle.Target = val;
      return h;
   }
   /// <summary>
   /// Creates a Normal GCHandle whose target starts as null and writes its 64-bit value into the
   /// slot, overwriting any earlier value without freeing it. StringHandle_Set can then change the
   /// target any number of times without another allocation.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   [System.Security.SecuritySafeCritical]
   internal static unsafe StringHandle* StringHandle_Alloc(StringHandle* h)
   {
      System.IntPtr pointer;
      System.Runtime.InteropServices.GCHandle handle;
      handle = System.Runtime.InteropServices.GCHandle.Alloc(null);
      pointer = ((System.IntPtr)(handle));
      *((long*)h) = (long)pointer;
      return h;
   }
   /// <summary>
   /// Converts ValueHandlePointer back into a GCHandle and returns that handle boxed as a
   /// ValueType, not the object it refers to; a caller that wants the object must read Target from
   /// it. When the pointer is null, the result is null.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe System.ValueType GetValueHandle()
   {
      if (null != ValueHandlePointer)
      {
         System.IntPtr pointer = new System.IntPtr(ValueHandlePointer);
         return ((System.ValueType)(object)System.Runtime.InteropServices.GCHandle.FromIntPtr(pointer));
      }

      return default;
   }
   /// <summary>
   /// Clears the stored pointer before yh stores the new value, so GetValueHandle never returns a handle from
   /// an earlier value.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void SetValueHandle(object value)
   {
      ValueHandlePointer = null;
      yh(value);
   }
   /// <summary>
   /// True when yi returns a non-null value, which EnterInit uses as the sign that setup has already
   /// happened.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool IsSetUp()
   {
      return (null != yi());
   }
   /// <summary>
   /// Enters one nesting level. The first entry creates the backing object and restarts the depth
   /// at 0 before counting, so depth equals the number of unmatched EnterInit calls.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static void EnterInit()
   {
      if (!IsSetUp())
      {
         SetValueHandle(new object());
         InitDepth = 0;
      }

      // Trace: with nothing set up, the first call creates the object and takes InitDepth from 0
      // to 1. A nested call sees IsSetUp as true and raises it to 2. Two LeaveInit calls then
      // bring it to 1 and then 0, and only the second of them runs yj.
      InitDepth = InitDepth + 1;
   }
   /// <summary>
   /// Leaves one nesting level. At depth 0, yj runs the teardown. Each call must match an earlier
   /// EnterInit, or the depth goes negative and yj is never reached again.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static void LeaveInit()
   {
      InitDepth = InitDepth - 1;
      if (InitDepth == 0)
      {
         yj();
      }
   }
   /// <summary>
   /// Enters a nesting level and reports whether the backing object now exists. Each call must be
   /// balanced by LeaveInitChecked.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool EnterInitChecked()
   {
      EnterInit();
      return IsSetUp();
   }
   /// <summary>
   /// Leaves the nesting level entered by EnterInitChecked.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static void LeaveInitChecked()
   {
      LeaveInit();
   }
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe int _initatexit_m()
   {
      int retVal;
      retVal = 0;
      // The list is created only when EnterInitChecked reports that the backing object exists.
      // Otherwise 0 is returned, and the begin, end and size statics keep their old values.
      if (EnterInitChecked())
      {

         System.IntPtr list;
         // AllocHGlobal returns unmanaged memory that the garbage collector never moves or frees,
         // and its contents start undefined. Only the begin and end pointers say which entries are
         // in use.
         list = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
         // Only the encoded form is stored, so code reading __onexitbegin_m must call
         // DecodePointer before touching the block.
         __onexitbegin_m = (delegate*<void>*)EncodePointer(list.ToPointer());
         // End equal to begin marks the list as empty.
         __onexitend_m = __onexitbegin_m;
         // 32 entries of 8 bytes each fill the 256 bytes allocated above.
         __exit_list_size = 32;
         retVal = 1;
      }

      return retVal;
   }
   /// <summary>
   /// App-domain version of _initatexit_m, with the same 256-byte, 32-entry layout. It always
   /// returns 1, even when EnterInitChecked reports failure and no list is created.
   /// </summary>
   [System.Security.SecurityCritical]
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe int _initatexit_app_domain()
   {
      if (EnterInitChecked())
      {

         System.IntPtr list;
         // The block stays allocated until it is released with Marshal.FreeHGlobal, because the
         // garbage collector does not track AllocHGlobal memory.
         list = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
         __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(list.ToPointer());
         __onexitend_app_domain = __onexitbegin_app_domain;
         __exit_list_size_app_domain = 32;
      }

      return 1;
   }
   /// <summary>
   /// Module handle of the assembly holding CrtImplementationDetails.ThisModule. ResolveMethodToken
   /// uses it to resolve metadata tokens.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   internal static System.ModuleHandle ThisModuleHandle()
   {
      return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
   }
   /// <summary>
   /// Treats the function pointer value as a metadata token rather than an address. Its low 32 bits
   /// are resolved against this module by ResolveMethodHandle, and the entry point from
   /// GetFunctionPointer is returned as a callable pointer.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   [System.Security.SecurityCritical]
   internal static unsafe delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken)
   {
      System.IntPtr methodPtr;
      System.RuntimeMethodHandle methodHandle;
      System.ModuleHandle moduleHandle;
      moduleHandle = ThisModuleHandle();
      // The cast through long to int keeps only the low 32 bits, so a value such as 0x06000012
      // passes through unchanged while any higher bits are dropped. A token that names no method
      // in this module makes ResolveMethodHandle throw.
      methodHandle = moduleHandle.ResolveMethodHandle(((int)(long)(void*)(methodToken)));
      methodPtr = methodHandle.GetFunctionPointer();
      return (delegate*<void*>)methodPtr.ToPointer();
   }
}
