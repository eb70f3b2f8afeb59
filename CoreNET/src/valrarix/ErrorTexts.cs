/*
 * Maps the numeric error codes of CoreNET to a message in German or English. The constants are the
 * codes, the table pairs each code with its two texts, and Get picks one text by the process-wide
 * Language setting and fills the single {0} placeholder with the caller's insert. A code that has
 * no entry in the table still yields a text, which shows the code in hex.
 */
using System.Collections.Generic;

namespace valrarix
{
    /// <summary>
    /// The error codes that CoreNET returns and their texts in German and English. A code is
    /// 0xC1GGNNNN: GG the part (01 NMEA, 02 commands, 03 transformation, 04 NTRIP, 05 reader, 06
    /// licence), NNNN the error. {0} in a text takes the insert (a file path, a name).
    /// </summary>
    internal static class ErrorTexts
    {
        /// <summary>
        /// The general codes use the prefix 0xC0 instead of 0xC1 and carry no part number.
        /// </summary>
        internal const uint FAILED = 0xC0000001;
        internal const uint INVALID_ARG = 0xC0000002;

        internal const uint NMEA_CHECKSUM = 0xC1010001;
        internal const uint NMEA_UNKNOWN_TYPE = 0xC1010002;
        internal const uint NMEA_TOO_FEW_FIELDS = 0xC1010003;
        internal const uint NMEA_MALFORMED = 0xC1010004;

        internal const uint CMD_FILE_NOT_FOUND = 0xC1020001;
        internal const uint CMD_FILE_INVALID = 0xC1020002;
        internal const uint CMD_TIMEOUT = 0xC1020003;
        internal const uint CMD_NAK = 0xC1020004;
        internal const uint CMD_NO_INPUT = 0xC1020005;

        internal const uint TRS_FILE_NOT_FOUND = 0xC1030001;
        internal const uint TRS_FILE_INVALID = 0xC1030002;
        internal const uint TRS_EPSG_UNKNOWN = 0xC1030004;
        internal const uint TRS_EPSG_NO_ANSWER = 0xC1030005;
        internal const uint TRS_EPSG_NOT_SET = 0xC1030006;
        internal const uint TRS_GEOID_NOT_FOUND = 0xC1030007;
        internal const uint TRS_GEOID_INVALID = 0xC1030008;
        /// <summary>
        /// By the scheme above, GG = 03 (transformation) and NNNN = 0x1012, so the error numbers
        /// within a part are not limited to small values.
        /// </summary>
        internal const uint TRS_RTCM_WAIT_SYS = 0xC1031012;

        internal const uint NTRIP_CONNECT = 0xC1040001;
        internal const uint NTRIP_UNAUTHORIZED = 0xC1040002;
        internal const uint NTRIP_NO_MOUNTPOINT = 0xC1040003;
        internal const uint NTRIP_BAD_ANSWER = 0xC1040004;

        /// <summary>
        /// Part 05, error 3, the only reader code that has a constant and a text here.
        /// </summary>
        internal const uint INPUT_FILE = 0xC1050003;

        internal const uint LIC_INVALID = 0xC1060002;
        internal const uint LIC_SERVER_NOT_SET = 0xC1060003;
        internal const uint LIC_SERVER_REFUSED = 0xC1060004;

        /// <summary>
        /// Index 0 of each array is the German text and index 1 the English one, and Get relies on
        /// that order. Code 0 has an entry, so success also gets a text. Texts that contain {0}
        /// expect an insert, and the others ignore it.
        /// </summary>
        private static readonly Dictionary<uint, string[]> s_Texts = new Dictionary<uint, string[]>
        {
            { 0, new[] { "Kein Fehler.", "No error." } },
            { FAILED, new[] { "Die Aktion ist fehlgeschlagen.", "The action failed." } },
            { INVALID_ARG, new[] { "Ungültiger Parameter.", "Invalid parameter." } },
            { NMEA_CHECKSUM, new[] { "NMEA: Prüfsumme falsch.", "NMEA: wrong checksum." } },
            { NMEA_UNKNOWN_TYPE, new[] { "NMEA: unbekannter Satztyp.", "NMEA: unknown sentence type." } },
            { NMEA_TOO_FEW_FIELDS, new[] { "NMEA: zu wenige Felder.", "NMEA: too few fields." } },
            { NMEA_MALFORMED, new[] { "NMEA: kein gültiger Satz.", "NMEA: not a valid sentence." } },
            { CMD_FILE_NOT_FOUND, new[] { "Die Befehlsdatei {0} wurde nicht gefunden.", "The command file {0} was not found." } },
            { CMD_FILE_INVALID, new[] { "Die Befehlsdatei {0} ist ungültig.", "The command file {0} is invalid." } },
            { CMD_TIMEOUT, new[] { "Der Empfänger hat nicht rechtzeitig geantwortet.", "The receiver did not answer in time." } },
            { CMD_NAK, new[] { "Der Empfänger hat den Befehl abgelehnt.", "The receiver rejected the command." } },
            { CMD_NO_INPUT, new[] { "Kein Empfänger verbunden.", "No receiver connected." } },
            { TRS_FILE_NOT_FOUND, new[] { "Die Datei der Bezugssysteme {0} wurde nicht gefunden.", "The reference system file {0} was not found." } },
            { TRS_FILE_INVALID, new[] { "Die Datei der Bezugssysteme {0} ist ungültig.", "The reference system file {0} is invalid." } },
            { TRS_EPSG_UNKNOWN, new[] { "Der EPSG-Code {0} ist unbekannt.", "The EPSG code {0} is unknown." } },
            { TRS_EPSG_NO_ANSWER, new[] { "Der EPSG-Dienst antwortet nicht.", "The EPSG service does not answer." } },
            { TRS_EPSG_NOT_SET, new[] { "Kein EPSG-Dienst eingestellt (CORENET_EPSG_URL).", "No EPSG service set (CORENET_EPSG_URL)." } },
            { TRS_GEOID_NOT_FOUND, new[] { "Die Geoiddatei {0} wurde nicht gefunden.", "The geoid file {0} was not found." } },
            { TRS_GEOID_INVALID, new[] { "Die Geoiddatei {0} ist ungültig.", "The geoid file {0} is invalid." } },
            { TRS_RTCM_WAIT_SYS, new[] { "Warte auf das Bezugssystem der RTCM-Daten.", "Waiting for the reference system of the RTCM data." } },
            { NTRIP_CONNECT, new[] { "Keine Verbindung zum NTRIP-Caster {0}.", "No connection to the NTRIP caster {0}." } },
            { NTRIP_UNAUTHORIZED, new[] { "NTRIP: Benutzer oder Passwort falsch.", "NTRIP: wrong user or password." } },
            { NTRIP_NO_MOUNTPOINT, new[] { "NTRIP: Mountpoint {0} nicht gefunden.", "NTRIP: mountpoint {0} not found." } },
            { NTRIP_BAD_ANSWER, new[] { "NTRIP: ungültige Antwort des Casters.", "NTRIP: invalid answer from the caster." } },
            { INPUT_FILE, new[] { "Die Datei {0} kann nicht gelesen werden.", "The file {0} cannot be read." } },
            { LIC_INVALID, new[] { "Die Lizenz ist ungültig.", "The licence is invalid." } },
            { LIC_SERVER_NOT_SET, new[] { "Kein Lizenzserver eingestellt (CORENET_LICENCE_URL).", "No licence server set (CORENET_LICENCE_URL)." } },
            { LIC_SERVER_REFUSED, new[] { "Der Lizenzserver hat die Anfrage abgelehnt.", "The licence server refused the request." } },
        };

        /// <summary>
        /// Every caller in the process shares this field. Get reads it on each call, so a change
        /// applies to the next text. Lang_GBR selects English, and every other value selects
        /// German.
        /// </summary>
        internal static LangEnums.Languages Language = LangEnums.Languages.Lang_GBR;

        internal static string Get(uint code, string insert)
        {
            // Turns the language into the array index: 1 for English, 0 for German.
            int lang = Language == LangEnums.Languages.Lang_GBR ? 1 : 0;
            if (!s_Texts.TryGetValue(code, out string[] texts))
            {
                // For example, code 0xC1050001 has no entry, so with English selected the result
                // is "Unknown error 0xC1050001."; X8 pads the code to eight hex digits.
                return string.Format(lang == 0 ? "Unbekannter Fehler 0x{0:X8}." : "Unknown error 0x{0:X8}.", code);
            }
            // Replace is used instead of string.Format, so braces inside the insert cannot break
            // the formatting; a null insert becomes empty. For example, CMD_FILE_NOT_FOUND with
            // "a.cmd" gives "The command file a.cmd was not found."
            return texts[lang].Replace("{0}", insert ?? string.Empty);
        }
    }
}
