namespace valrarix
{
    /// <summary>Managed state behind a CProjectionSystem*: the projection kind of a reference system.</summary>
    internal sealed class ProjectionDef : NativeData
    {
        internal CProjectionSystem.Types Type;
    }

    internal unsafe partial struct CProjectionSystem
    {
        internal static CProjectionSystem* Create(Types type)
        {
            return Heap.New<CProjectionSystem>(new ProjectionDef { Type = type });
        }

        /// <summary>Maps a WKT PROJECTION name (as ProjNET reports it) to the native projection kind.</summary>
        internal static Types TypeOf(string className)
        {
            switch ((className ?? string.Empty).ToLowerInvariant())
            {
                case "transverse_mercator": return Types.TM;
                case "oblique_mercator": return Types.OM;
                case "hotine_oblique_mercator":
                case "hotine_oblique_mercator_azimuth_center": return Types.HOM;
                case "oblique_stereographic": return Types.OS;
                case "lambert_conformal_conic_1sp": return Types.LCC1SP;
                case "lambert_conformal_conic":
                case "lambert_conformal_conic_2sp":
                case "lambert_conic_conformal_(2sp)": return Types.LCC2SP;
                default: return Types.Unknown;
            }
        }
    }
}
