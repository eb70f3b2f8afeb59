using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security;

namespace CrtImplementationDetails
{
  /// <summary>
  /// Raised when the mixed-mode module cannot finish loading.
  /// </summary>
  [Serializable]
  internal class ModuleLoadException : Exception
  {
    /// <summary>
    /// Prefix used when a second failure happens while handling the first.
    /// </summary>
    public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

    protected ModuleLoadException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public ModuleLoadException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    public ModuleLoadException(string message)
      : base(message)
    {
    }
  }

  /// <summary>
  /// Represents an exception that occurred while handling a module load failure.
  /// </summary>
  [Serializable]
  internal class ModuleLoadExceptionHandlerException : ModuleLoadException
  {
    /// <summary>
    /// Represents the message format string.
    /// </summary>
    private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
    /// <summary>
    /// Represents the <see cref="System.Exception" /> attached to the current instance.
    /// </summary>
    private Exception NestedException_ = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="System.Exception" /> class with a specified error message and an inner exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
    public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
      : base(message, innerException)
    {
      // Stored apart from InnerException so both the primary and the nested failure survive.
      NestedException = nestedException;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Exception" /> class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    /// <exception cref="System.ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">The class name is null or <see cref="System.Exception.HResult" /> is zero (0).</exception>
    protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      Type typeFromHandle = typeof (Exception);
      string str = "NestedException";
      // Reads the entry written by GetObjectData under the same name; the names must stay
      // identical.
      NestedException = (Exception) info.GetValue(str, typeFromHandle);
    }

    /// <summary>
    /// Gets or sets a reference to the underlying <see cref="System.Exception" /> that made this LoadException.
    /// </summary>
    public Exception NestedException
    {
      get
      {
        return NestedException_;
      }
      set
      {
        NestedException_ = value;
      }
    }

    /// <summary>
    /// Returns a string that represents the current LoadException.
    /// </summary>
    /// <returns>A string that represents the current LoadException.</returns>
    public override string ToString()
    {
      // Missing inner or nested exceptions print as empty sections instead of failing the format.
      string innerMessage = InnerException != null ? InnerException.ToString() : string.Empty;
      string nestedMessage = NestedException != null ? NestedException.ToString() : string.Empty;

      return string.Format(
        formatString,
        this.GetType(),
        Message ?? string.Empty,
        innerMessage ?? string.Empty,
        nestedMessage ?? string.Empty);
    }

    /// <summary>
    /// Sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> with information about the exception. 
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    /// <exception cref="System.ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Base data is written first so the base deserialising constructor finds it.
      base.GetObjectData(info, context);
      Type typeObject = typeof (Exception);
      object nestedException = NestedException;
      info.AddValue("NestedException", nestedException, typeObject);
    }
  }

  /// <summary>
  /// Stack of cleanup handlers run when the domain unloads or the process exits, newest first.
  /// </summary>
  internal class ModuleUninitializer : Stack
  {
    /// <summary>
    /// One lock for all registrations and the unload run, so a handler added during unload waits.
    /// </summary>
    private static object @lock = new object();
    internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

    [SecurityCritical]
    static ModuleUninitializer()
    {
    }

    [SecuritySafeCritical]
    private ModuleUninitializer()
    {
      EventHandler handler = SingletonDomainUnload;
      // Subscribing to both events covers unloading a secondary domain and exiting the process.
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }

    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
    {
      bool lockTaken = false;
      // Constrained regions and the ref lockTaken form keep the lock released even if a thread
      // abort hits between enter and try.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        System.Threading.Monitor.Enter(@lock, ref lockTaken);
        // Preparing the delegate ahead of time lets it run later inside the constrained unload
        // path without further JIT work.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
        // Pushing means handlers run in reverse order of registration, so later modules tear down
        // before earlier ones.
        Push(handler);
      }
      finally
      {
        if (lockTaken)
          System.Threading.Monitor.Exit(@lock);
      }
    }

    [SecurityCritical]
    [PrePrepareMethod]
    private void SingletonDomainUnload(object source, EventArgs arguments)
    {
      bool lockTaken = false;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        System.Threading.Monitor.Enter(@lock, ref lockTaken);
        IEnumerator enumerator = GetEnumerator();
        try
        {
          // Stack enumeration goes from top to bottom; a handler that throws stops the ones below
          // it.
          while (enumerator.MoveNext())
            ((EventHandler) enumerator.Current)(source, arguments);
        }
        finally
        {
          // The enumerator is disposed only if it supports IDisposable; the lock is still released
          // afterwards.
          IDisposable disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
      }
      finally
      {
        if (lockTaken)
          System.Threading.Monitor.Exit(@lock);
      }
    }
  }
}
