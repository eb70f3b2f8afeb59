namespace CoreNET
{
    /// <summary>The state and owner data of a licence, as the licence code reads and writes it.</summary>
    public partial class LicInfo
    {
    }
}
