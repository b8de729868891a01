// Stand-in for OSGeo.OGR (Ogr, Driver, DataSource, Layer, FieldDefn, FieldType, wkbGeometryType,
// Geometry) of the GDAL C# bindings (not served by NuGet here): a small working replacement holding
// only the members 003_CoreLib's GeoPackageExample calls. Its one driver, "GPKG", writes a GeoPackage
// (an SQLite file with the GeoPackage metadata tables) through Microsoft.Data.Sqlite and runs the SQL
// handed to it there; failures surface as exceptions, as with GDAL's exceptions enabled.
using Microsoft.Data.Sqlite;
using OSGeo.OSR;

namespace OSGeo.OGR;

public static class Ogr
{
    private static readonly Dictionary<string, Func<Driver>> drivers = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Registers the vector drivers this replacement has: GPKG.</summary>
    public static void RegisterAll()
    {
        lock (drivers)
            drivers["GPKG"] = () => new Driver("GPKG");
    }

    /// <summary>Null for a driver that is not registered, as in GDAL.</summary>
    public static Driver? GetDriverByName(string name)
    {
        lock (drivers)
            return drivers.TryGetValue(name, out var make) ? make() : null;
    }
}

public enum wkbGeometryType
{
    wkbPoint = 1,
}

public enum FieldType
{
    OFTInteger = 0,
    OFTDate = 9,
}

/// <summary>A geometry, given to ExecuteSQL as spatial filter; this replacement applies none.</summary>
public class Geometry { }

public class Driver : IDisposable
{
    public string Name { get; }

    internal Driver(string name) => Name = name;

    /// <summary>
    /// Creates the GeoPackage file (or opens it when it exists) and writes the metadata tables that
    /// every GeoPackage holds. The options are GDAL creation options; none is read here.
    /// </summary>
    public DataSource CreateDataSource(string utf8_path, string[] options)
    {
        var connection = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = utf8_path,
            Mode = SqliteOpenMode.ReadWriteCreate,
            Pooling = false,
        }.ToString());
        connection.Open();
        var ds = new DataSource(connection);
        ds.ExecuteSQL("""
            PRAGMA application_id = 1196444487;
            PRAGMA user_version = 10200;
            CREATE TABLE IF NOT EXISTS gpkg_spatial_ref_sys (
                srs_name TEXT NOT NULL, srs_id INTEGER PRIMARY KEY, organization TEXT NOT NULL,
                organization_coordsys_id INTEGER NOT NULL, definition TEXT NOT NULL, description TEXT);
            INSERT OR IGNORE INTO gpkg_spatial_ref_sys VALUES
                ('Undefined cartesian SRS', -1, 'NONE', -1, 'undefined', 'undefined cartesian coordinate reference system'),
                ('Undefined geographic SRS', 0, 'NONE', 0, 'undefined', 'undefined geographic coordinate reference system');
            CREATE TABLE IF NOT EXISTS gpkg_contents (
                table_name TEXT NOT NULL PRIMARY KEY, data_type TEXT NOT NULL, identifier TEXT UNIQUE,
                description TEXT DEFAULT '', last_change DATETIME NOT NULL DEFAULT (strftime('%Y-%m-%dT%H:%M:%fZ','now')),
                min_x DOUBLE, min_y DOUBLE, max_x DOUBLE, max_y DOUBLE,
                srs_id INTEGER REFERENCES gpkg_spatial_ref_sys(srs_id));
            CREATE TABLE IF NOT EXISTS gpkg_geometry_columns (
                table_name TEXT NOT NULL REFERENCES gpkg_contents(table_name), column_name TEXT NOT NULL,
                geometry_type_name TEXT NOT NULL, srs_id INTEGER NOT NULL REFERENCES gpkg_spatial_ref_sys(srs_id),
                z TINYINT NOT NULL, m TINYINT NOT NULL, PRIMARY KEY (table_name, column_name));
            """, null, null);
        return ds;
    }

    public void Dispose() { }
}

public class DataSource : IDisposable
{
    internal readonly SqliteConnection connection;

    internal DataSource(SqliteConnection connection) => this.connection = connection;

    /// <summary>
    /// Runs the statement(s) on the GeoPackage as SQLite SQL. A spatial filter and a dialect are not
    /// applied; a failing statement throws.
    /// </summary>
    public void ExecuteSQL(string statement, Geometry? spatialFilter, string? dialect)
    {
        using var cmd = connection.CreateCommand();
        cmd.CommandText = statement;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Creates a feature table (fid and geom columns) and registers it in gpkg_contents and
    /// gpkg_geometry_columns; without a spatial reference the layer takes the undefined SRS (-1).
    /// </summary>
    public Layer CreateLayer(string name, SpatialReference? srs, wkbGeometryType geom_type, string[] options)
    {
        var geometryName = geom_type.ToString()[3..].ToUpperInvariant();
        using var tx = connection.BeginTransaction();
        using (var cmd = connection.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = $"""
                CREATE TABLE {Layer.Quote(name)} (fid INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, geom {geometryName});
                INSERT INTO gpkg_contents (table_name, data_type, identifier, srs_id) VALUES ($name, 'features', $name, -1);
                INSERT INTO gpkg_geometry_columns VALUES ($name, 'geom', $type, -1, 0, 0);
                """;
            cmd.Parameters.AddWithValue("$name", name);
            cmd.Parameters.AddWithValue("$type", geometryName);
            cmd.ExecuteNonQuery();
        }
        tx.Commit();
        return new Layer(this, name);
    }

    public void Dispose() => connection.Dispose();
}

public class FieldDefn
{
    public string Name { get; }
    public FieldType Type { get; }

    public FieldDefn(string name, FieldType type)
    {
        Name = name;
        Type = type;
    }
}

public class Layer
{
    private readonly DataSource source;
    public string Name { get; }

    internal Layer(DataSource source, string name)
    {
        this.source = source;
        Name = name;
    }

    internal static string Quote(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Adds the field as a column of the layer's table; returns 0 (OGRERR_NONE). approx_ok lets
    /// GDAL change a type the driver lacks, and every type here has its column type.
    /// </summary>
    public int CreateField(FieldDefn field_def, int approx_ok)
    {
        var sqlType = field_def.Type switch
        {
            FieldType.OFTInteger => "INTEGER",
            FieldType.OFTDate => "DATE",
            _ => throw new ApplicationException($"Unsupported field type {field_def.Type}"),
        };
        source.ExecuteSQL($"ALTER TABLE {Quote(Name)} ADD COLUMN {Quote(field_def.Name)} {sqlType}", null, null);
        return 0;
    }
}
