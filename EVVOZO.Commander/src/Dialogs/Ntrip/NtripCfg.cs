/*
 * Keeps one NTRIP login as plain strings, and a copy constructor takes over every field so that
 * later edits to the copy leave the source profile unchanged.
 */
namespace EVVOZO.Commander.Dialogs.Ntrip
{
    /// <summary>
    /// A named NTRIP login profile: caster, port, mountpoint and credentials, kept as entered.
    /// </summary>
    public class NtripCfg
    {
        public NtripCfg(string name)
        {
            // A null name becomes empty, so this constructor never leaves Name null; the public
            // setter can still assign null.
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// other must not be null; reading other.Name throws NullReferenceException on a null
        /// argument.
        /// </summary>
        public NtripCfg(NtripCfg other)
        {
            Name = other.Name;
            Server = other.Server;
            Port = other.Port;
            Mountpoint = other.Mountpoint;
            User = other.User;
            Password = other.Password;
        }

        public string Name { get; set; }
        public string Server { get; set; } = string.Empty;
        /// <summary>
        /// The port stays text as entered; converting and checking it is up to the caller.
        /// </summary>
        public string Port { get; set; } = string.Empty;
        public string Mountpoint { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }
}
