/*
 * Demonstrates spatial storage through GDAL/OGR: Main creates a GeoPackage file, adds a point
 * layer with two attribute fields and runs an SQL statement against it. GISDb wraps the OGR data
 * source and returns SQL errors as a Failable instead of throwing. FeatureCreator adds fields to
 * one layer through chained calls. GISDataBase shows DBRelationMapper rules for a model of
 * devices, tags and the mapping between them.
 */
using OSGeo.GDAL;
using OSGeo.OGR;
using OSGeo.OSR;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

/// <summary>
/// Class <c>GeoPackageExample</c> demonstrates use of a GeoPackage Database to store Spatial Data.
/// </summary>
public class GeoPackageExample
{
    /// <summary>
    /// Example of how to create a GeoPackage database.
    /// </summary>
    public static void Main(string[] args)
    {
        using var gis = GISDb.CreateGPKGDatabase("E:\\MyPackageDB");
        var gps_points = gis.CreateLayer("GPS", wkbGeometryType.wkbPoint);

        gps_points
            .AddFeature("Time", FieldType.OFTDate)
            .AddFeature("BackupVoltage", FieldType.OFTInteger);

        // Relational Foreign Key Constraint
        var sql_fail = """ALTER TABLE GPSPoints ADD CONSTRAINT fk_OwnerID FOREIGN KEY (OwnerID) REFERENCES Owners(ID);""";
        // Errors come back in the returned Failable rather than as an exception.
        gis.ExecuteSQL(sql_fail);
    }

    public class TestAttribute : Attribute
    {
        public TestAttribute(System.Linq.Expressions.LambdaExpression expr)
        {

        }
    }

    public class GISDataBase
    {
        #region pass
        public void MapRelations()
        {
            var mapper = new DBRelationMapper();
            // Both entities get ID through WithID, which satisfies the IHasID overload.
            mapper.SetPrimaryKey<Device>();
            mapper.SetPrimaryKey<Tag>();

            mapper.SetForeignKey<TagMap, Device>(map => map.deviceID, device => device.ID);
            mapper.SetForeignKey<TagMap, Tag>(map => map.tagID, tag => tag.ID);
            // Records that Tag's int TagType column holds TagType enum values.
            mapper.EnumRepresentation<Tag, TagType>(tag => tag.TagType);
        }
        #endregion
        public class WithID : IHasID
        {
            public int ID { get; set; }
        }

        public class Device : WithID
        {
            public uint CollarID { get; set; }
        }

        public class Tag : WithID
        {
            public int TagType { get; set; }
            public uint TagID { get; set; }
        }

        public class TagMap
        {
            public int tagID { get; set; }
            public int deviceID { get; set; }

            /// <summary>
            /// These are fields, not properties, so DBRelationMapper's selectors can't resolve
            /// them.
            /// </summary>
            public DateTime DeploymentStart;
            public DateTime? DeploymentEnd;
        }


        public List<Tag> Tags = new List<Tag>();
        public List<Device> Collars = new List<Device>();
        public List<TagMap> Map = new List<TagMap>();

        public enum TagType
        {
            MIT,
            VIT
        }
    }

    public class GISDb : DisposableObject
    {
        DataSource dataSource;

        public static GISDb CreateGPKGDatabase(FilePath output)
        {
            // The drivers must be registered before GetDriverByName can find GPKG.
            Gdal.AllRegister();
            Ogr.RegisterAll();

            var driver = Ogr.GetDriverByName("GPKG");
            var ds = driver.CreateDataSource(output, []);

            var gis = new GISDb(ds);
            driver.DisposeWith(gis);
            ds.DisposeWith(gis);
            return gis;
        }

        private GISDb(DataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public Failable ExecuteSQL(string sql) => ExecuteSQL(sql, default, default);

        /// <summary>
        /// Any exception from OGR is returned as the Failable, and success returns true; the result
        /// layer from ExecuteSQL is not kept.
        /// </summary>
        public Failable ExecuteSQL(string sql, Geometry? spartialFilter, string? dialect)
        {
            try
            {
                dataSource.ExecuteSQL(sql, spartialFilter, dialect);
                return true;
            }
            catch (Exception e) { return e; }
        }

        public FeatureCreator CreateLayer(string name, wkbGeometryType geom_type)
            => CreateLayer(name, geom_type, default, []);

        public FeatureCreator CreateLayer(string name, wkbGeometryType geom_type, SpatialReference srs, string[] options) 
            => new FeatureCreator(dataSource.CreateLayer(name, srs, geom_type, options), this);

        public class FeatureCreator : DisposableObject
        {
            Layer layer;

            public FeatureCreator AddFeature(string name, FieldType field_type, bool nullable = false)
            {
                var idxField = new FieldDefn(name, field_type);
                // The integer is OGR's approx_ok argument: 1 when nullable is false, 0 when it is
                // true.
                layer.CreateField(idxField, nullable ? 0 : 1);
                // Returning the same creator lets field additions chain, as Main does.
                return this;
            }

            public FeatureCreator(Layer layer, ICleanUp disposal)
            {
                // Registers this creator with the ICleanUp it was given, which CreateLayer passes
                // as the owning GISDb.
                this.DisposeWith(disposal);
                this.layer = layer;
            }
        }
    }
}
