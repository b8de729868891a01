// Stand-in for OSGeo.GDAL.Gdal of the GDAL C# bindings (not served by NuGet here): a small working
// replacement holding only the members 003_CoreLib's GeoPackageExample calls. The GeoPackage driver
// of the OGR half (Ogr.cs) needs no raster drivers, so registering them does nothing here.
namespace OSGeo.GDAL;

public static class Gdal
{
    /// <summary>Registers the raster drivers; this replacement has none to register.</summary>
    public static void AllRegister() { }
}
