/*
 * Frees the table's native object: OnPreDestroyNative runs whenever a pointer is held, but the
 * delete happens only when the table owns it.
 */
namespace CoreNET
{
  public partial class ModemApnTable
  {
    private void ReleaseManaged()
    {
      this.ReleaseNative();
    }

    private unsafe void ReleaseNative()
    {
      if (null == this.m_pNative)
        return;
      this.OnPreDestroyNative();
      if (this.m_Destroy)
        valrarix.Heap.Delete(this.m_pNative);
      this.m_pNative = null;
    }
  }
}
