namespace CoreNET
{
    public partial class NativeResource
    {
        internal const string dll = "CoreNET";
    }
}
