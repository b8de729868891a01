// Stand-in for OSGeo.OSR.SpatialReference of the GDAL C# bindings (not served by NuGet here): only
// the type 003_CoreLib's GeoPackageExample names; no caller builds one, so it carries no definition.
namespace OSGeo.OSR;

public class SpatialReference { }
