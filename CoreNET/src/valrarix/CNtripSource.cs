namespace valrarix
{
    /// <summary>
    /// One entry of a caster list: a caster (name, host, port, country, info) or a stream of a
    /// caster's source table (the fields of its STR record).
    /// </summary>
    internal sealed class NtripEntry : NativeData
    {
        internal readonly string[] Texts = new string[(int)CNtripSource.Fields.Count];
        internal ushort Port;
        internal bool SendNmea;

        internal string this[CNtripSource.Fields field]
        {
            get { return Texts[(int)field]; }
            set { Texts[(int)field] = value; }
        }
    }

    internal unsafe partial struct CNtripSource
    {
        internal enum Fields
        {
            Name, Host, Country, Info,
            Mountpoint, Identifier, Format, FormatDetails, NavSystem, Network, Generator, Compression, Authentication,
            Count
        }

        internal static char* getText(CNtripSource* p, Fields field)
        {
            NtripEntry entry = Heap.Get<NtripEntry>(p);
            return entry == null ? null : entry.Wide(field.ToString(), entry[field]);
        }

        internal static ushort getPort(CNtripSource* p)
        {
            NtripEntry entry = Heap.Get<NtripEntry>(p);
            return entry == null ? (ushort)0 : entry.Port;
        }

        internal static bool getSendNmea(CNtripSource* p)
        {
            NtripEntry entry = Heap.Get<NtripEntry>(p);
            return entry != null && entry.SendNmea;
        }
    }
}
