using System;

namespace CoreNET
{
  public partial class Licence
  {
    /// <summary>
    /// Reads the licence file and checks it; a missing, malformed or unverified file leaves the
    /// licence invalid. Raises OnLicenceChanged when the state changes.
    /// </summary>
    public unsafe LicInfo CheckLicence(LicInfo.Applications app, uint internalVersion, string licPath)
    {
      bool changed;
      valrarix.CLicInfo* result = valrarix.CLicence.PtrMethPointer_checkLicence((valrarix.CLicence*) this.GetNativePtr(), (valrarix.CLicInfo.LicApps) app, internalVersion, licPath, out changed);
      return this.TakeResult(result, changed);
    }

    /// <summary>
    /// Asks the licence server for a demo licence and stores a granted one in licPath. The
    /// server's error, if any, is in HttpError of the result and of CurrentLicence.
    /// </summary>
    public unsafe LicInfo RequestDemoLicence(LicInfo.Applications app, uint internalVersion, string licPath)
    {
      bool changed;
      valrarix.CLicInfo* result = valrarix.CLicence.PtrMethPointer_requestDemoLicence((valrarix.CLicence*) this.GetNativePtr(), (valrarix.CLicInfo.LicApps) app, internalVersion, licPath, out changed);
      return this.TakeResult(result, changed);
    }

    /// <summary>
    /// Asks the licence server for the full licence that licInfo describes (owner data, TAN) and
    /// stores a granted one in licPath.
    /// </summary>
    public unsafe LicInfo RequestFullLicence(LicInfo licInfo, string licPath)
    {
      bool changed;
      valrarix.CLicInfo* request = licInfo.ToNative();
      valrarix.CLicInfo* result = valrarix.CLicence.PtrMethPointer_requestFullLicence((valrarix.CLicence*) this.GetNativePtr(), request, licPath, out changed);
      valrarix.Heap.Delete(request);
      return this.TakeResult(result, changed);
    }

    /// <summary>
    /// The id of this machine that a licence is bound to.
    /// </summary>
    public unsafe string MachineID
    {
      get
      {
        return new string(valrarix.CLicence.PtrMethPointer_getMachineID((valrarix.CLicence*) this.GetNativePtr()));
      }
    }

    private unsafe LicInfo TakeResult(valrarix.CLicInfo* result, bool changed)
    {
      LicInfo info = new LicInfo();
      info.FromNative(result);
      if (changed)
        this.FireLicenceChanged(result);
      else
        this.m_CurrLicInfo.FromNative(result);
      valrarix.Heap.Delete(result);
      return info;
    }
  }
}
