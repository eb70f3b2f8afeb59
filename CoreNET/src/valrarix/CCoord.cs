namespace valrarix
{
    /// <summary>Managed state behind a CCoord*: a local coordinate, X northing, Y easting, Z height (metres).</summary>
    internal sealed class CoordData : NativeData
    {
        internal double X;
        internal double Y;
        internal double Z;
    }

    /// <summary>
    /// Native of CoreNET.Coord. The creator owns the object and frees it with Heap.Delete; a
    /// pointer handed out by the server or a PTL object stays owned by them.
    /// </summary>
    internal unsafe partial struct CCoord
    {
        internal static CCoord* Create(double northing, double easting, double height)
        {
            return Heap.New<CCoord>(new CoordData { X = northing, Y = easting, Z = height });
        }

        internal static void Set(CCoord* p, double northing, double easting, double height)
        {
            CoordData data = Heap.Get<CoordData>(p);
            if (data != null)
            {
                data.X = northing;
                data.Y = easting;
                data.Z = height;
            }
        }

        internal static double GetX(CCoord* p) { return Heap.Get<CoordData>(p)?.X ?? 0.0; }

        internal static double GetY(CCoord* p) { return Heap.Get<CoordData>(p)?.Y ?? 0.0; }

        internal static double GetZ(CCoord* p) { return Heap.Get<CoordData>(p)?.Z ?? 0.0; }
    }
}
