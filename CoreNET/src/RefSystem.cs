/*
 * Wraps a native reference-system pointer and exposes its name, datum and projection as managed
 * values, each read from the native object on every access. SystemData bundles these getters into
 * a new RefSysData. When the pointer is not valid, the string getters and SystemData return null
 * and Projection returns Unknown.
 */
namespace CoreNET
{
    public class RefSystem : RefSystemHandle
    {
        internal unsafe RefSystem(valrarix.CRefSystem* pRefSys) 
            : base(pRefSys, false, false)
        {

        }

        public RefSysData SystemData
        {
            get
            {
                if (this.HasValidPtr())
                {
                    // A fresh object is built on each call, so the result is a snapshot of the
                    // native values at that moment and later changes to the native object do not
                    // show up in it.
                    RefSysData refData = new RefSysData();
                    refData.Name = this.Name;
                    refData.Datum = this.Datum;
                    refData.Country = this.Country;
                    refData.Projection = this.Projection;
                    return refData;
                }
                return null;
            }
        }

        public unsafe string Name
        {
            get
            {
                string name;

                if (this.HasValidPtr())
                {
                    // The string constructor copies the native null-terminated text into a managed
                    // string, so the returned name no longer depends on the native buffer.
                    name = new string(valrarix.CRefSys.pbcrefsys_getname(base.GetNativePtr()));
                }
                else
                {
                    name = null;
                }
                return name;
            }
        }

        public unsafe string Datum
        {
            get
            {
                string datum;

                if (this.HasValidPtr())
                {
                    // Reads the datum text the same way as Name, copying it into a new managed
                    // string on each access.
                    datum = new string(valrarix.CRefSys.pbcrefsys_getdatum(base.GetNativePtr()));
                }
                else
                {
                    datum = null;
                }
                return datum;
            }
        }

        public unsafe ProjectionTypes Projection
        {
            get
            {
                if (this.HasValidPtr())
                {
                    // The native projection code is first looked up through the projection
                    // definition and then shifted down by one. Native 1 maps to case 0
                    // (TransversalMercator) and native 6 maps to case 5
                    // (LambertConicConformal2SP); native 3 becomes 2 and gives
                    // HotineObliqueMercator.
                    switch (valrarix.CRefSys.pbcrefsys_getprojection(valrarix.CRefSys.pbcrefsys_getprojdef(base.GetNativePtr())) - 1)
                    {
                        case 0:
                            {
                                return ProjectionTypes.TransversalMercator;
                            }
                        case 1:
                            {
                                return ProjectionTypes.ObliqueMercator;
                            }
                        case 2:
                            {
                                return ProjectionTypes.HotineObliqueMercator;
                            }
                        case 3:
                            {
                                return ProjectionTypes.ObliqueStereographic;
                            }
                        case 4:
                            {
                                return ProjectionTypes.LambertConicConformal1SP;
                            }
                        case 5:
                            {
                                return ProjectionTypes.LambertConicConformal2SP;
                            }
                    }
                }
                // Reached both when the pointer is not valid and when the shifted code matches no
                // case, for example native 0 or 7.
                return ProjectionTypes.Unknown;
            }
        }
    }
}
