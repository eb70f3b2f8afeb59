/*
 * Resolves opaque native handles to managed reference-system and projection objects through
 * Heap.Get, then hands back their text fields as wide-character pointers or the projection handle;
 * a handle that resolves to nothing yields null.
 */
namespace valrarix
{
    /// <summary>The accessors RefSystem.cs calls; texts stay owned by the system object.</summary>
    internal unsafe partial struct CRefSys
    {
        internal static char* pbcrefsys_getname(CRefSystem* p)
        {
            // Each getter passes Wide a distinct key alongside its value, so name, datum and
            // country are converted separately.
            RefSys system = Heap.Get<RefSys>(p);
            return system == null ? null : system.Wide("name", system.Name);
        }

        internal static char* pbcrefsys_getdatum(CRefSystem* p)
        {
            RefSys system = Heap.Get<RefSys>(p);
            return system == null ? null : system.Wide("datum", system.Datum);
        }

        internal static char* pbcrefsys_getcountry(CRefSystem* p)
        {
            RefSys system = Heap.Get<RefSys>(p);
            return system == null ? null : system.Wide("country", system.Country);
        }

        internal static CProjectionSystem* pbcrefsys_getprojdef(CRefSystem* p)
        {
            RefSys system = Heap.Get<RefSys>(p);
            // Returns the stored projection handle itself, which pbcrefsys_getprojection can then
            // read.
            return system == null ? null : system.Projection;
        }

        /// <summary>The projection number 1..6 (TM, OM, HOM, OS, LCC1SP, LCC2SP), 0 if unknown.</summary>
        internal static int pbcrefsys_getprojection(CProjectionSystem* p)
        {
            ProjectionDef def = Heap.Get<ProjectionDef>(p);
            return def == null ? 0 : (int)def.Type;
        }
    }
}
