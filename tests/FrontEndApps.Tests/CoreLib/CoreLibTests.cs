/*
 * Exercises CoreLib pieces one per test: the GeoPackage example, the relation mapper, the update
 * command's JSON round trip, the websocket listen handler's close, and the publisher's send order.
 * Each test builds its own objects. The GeoPackage test writes a temporary file and removes it.
 * RecordingSocket stands in for a WebSocket so the publisher's sends can be timed and checked for
 * overlap.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using CoreLib.Networking.Websockets;
using Microsoft.Data.Sqlite;
using NorleRo.FileSystem;
using OSGeo.OGR;
using SoftwareUpdater;
using static GeoPackageExample;
using static GeoPackageExample.GISDataBase;

namespace FrontEndApps.Tests.CoreLib;

public class CoreLibTests
{
    // The example's job: a GeoPackage with a point layer and two fields, where a statement SQLite
    // rejects comes back as a failed result instead of an exception.
    [Fact]
    public void GeoPackageLayerTakesFieldsAndFailingSqlIsReportedAsFailure()
    {
        // A fresh GUID per run keeps runs apart, and finally deletes the file even when an assert
        // fails.
        var path = Path.Combine(Path.GetTempPath(), $"corelib-{Guid.NewGuid():N}.gpkg");
        try
        {
            // Ending this block disposes the database, closing its unpooled connection before the
            // raw connection below reads the file and before it is deleted.
            using (var gis = GISDb.CreateGPKGDatabase(path))
            {
                gis.CreateLayer("GPS", wkbGeometryType.wkbPoint)
                   .AddFeature("Time", FieldType.OFTDate)
                   .AddFeature("BackupVoltage", FieldType.OFTInteger);

                // SQLite's ALTER TABLE has no ADD CONSTRAINT form, so this statement is rejected
                // and must come back as a failed result.
                var failed = gis.ExecuteSQL("ALTER TABLE GPSPoints ADD CONSTRAINT fk_OwnerID FOREIGN KEY (OwnerID) REFERENCES Owners(ID);");
                Assert.False(failed.Success);
                Assert.NotNull(failed.Exception);

                // The connection still works after the failure; the insert fills the two columns
                // that AddFeature added.
                Assert.True(gis.ExecuteSQL("INSERT INTO GPS (Time, BackupVoltage) VALUES ('2024-10-31', 12)").Success);
            }

            using var db = new SqliteConnection($"Data Source={path};Pooling=False");
            db.Open();
            using var cmd = db.CreateCommand();
            // The join pairs the layer's metadata rows with each row of GPS; one row was inserted,
            // so exactly one result is expected. The geometry name comes from the enum:
            // "wkbPoint"[3..] is "Point", upper-cased to "POINT".
            cmd.CommandText = "SELECT c.data_type, g.geometry_type_name, t.BackupVoltage FROM gpkg_contents c JOIN gpkg_geometry_columns g ON g.table_name = c.table_name, GPS t WHERE c.table_name = 'GPS'";
            using var reader = cmd.ExecuteReader();
            Assert.True(reader.Read());
            Assert.Equal("features", reader.GetString(0));
            Assert.Equal("POINT", reader.GetString(1));
            Assert.Equal(12, reader.GetInt32(2));
        }
        finally
        {
            File.Delete(path);
        }
    }

    // The relation mapper records only plain property selectors, and resolves the IHasID key of a
    // primary key to the entity's own property.
    [Fact]
    public void RelationMapperRecordsPlainPropertySelectorsOnly()
    {
        var mapper = new DBRelationMapper();
        mapper.SetPrimaryKey<Device>();
        // The key selector map.deviceID + 1 is not a plain property, so this call records nothing:
        // four calls yield three mappings.
        mapper.SetForeignKey<TagMap, Device>(map => map.deviceID + 1, device => device.ID);
        mapper.SetForeignKey<TagMap, Device>(map => map.deviceID, device => device.ID);
        mapper.EnumRepresentation<Tag, TagType>(tag => tag.TagType);

        var mappings = mapper.Compile();

        // The three mappings are the primary key, the second foreign key and the enum, in that
        // order.
        Assert.Equal(3, mappings.Length);
        var key = Assert.IsType<DBRelationMapper.Mapping.PrimaryKey>(mappings[0]);
        Assert.Equal(typeof(Device), key.Entity.Type);
        // The primary key resolves to the ID property declared on WithID rather than on Device.
        Assert.Equal(typeof(WithID), key.Entity.Info.DeclaringType);
        var foreign = Assert.IsType<DBRelationMapper.Mapping.ForeignKey>(mappings[1]);
        Assert.Equal(nameof(TagMap.deviceID), foreign.Entity.Info.Name);
        Assert.Equal(typeof(Device), foreign.Reference.Type);
        Assert.Equal(typeof(TagType), Assert.IsType<DBRelationMapper.Mapping.Enum>(mappings[2]).EnumType);
    }

    // The updater reads the command the program sends: its fields must survive the JSON message.
    [Fact]
    public void SoftwareUpdateCommandFieldsSurviveTheMessage()
    {
        // CallerPath is not set, so the round trip must keep its starting value as well.
        var sent = new ProcessMessage.SoftwareUpdateCommand.V1
        {
            CurrentVersion = "1.2.3",
            GitNamespace = "tools",
            GitServer = "git.example",
            SoftwareID = "RTA",
        };

        Assert.True(JsonFile.TryDeserialize(JsonFile.Serialize(sent), out ProcessMessage.SoftwareUpdateCommand.V1 read));
        Assert.Equal("1.2.3", read.CurrentVersion);
        Assert.Equal("git.example", read.GitServer);
        Assert.Equal("RTA", read.SoftwareID);
        Assert.Equal(sent.CallerPath.Path, read.CallerPath.Path);
    }

    // A peer closing a listening handler's socket gets the close answered, so its own close ends.
    [Fact]
    public async Task AListenHandlerAnswersThePeersClose()
    {
        // Port 0 lets the system pick a free port; the listener stops after the one accept, as no
        // other connection is needed.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using var client = new TcpClient();
        await client.ConnectAsync((IPEndPoint)listener.LocalEndpoint);
        using var server = await listener.AcceptTcpClientAsync();
        listener.Stop();
        // Both ends of one TCP connection are wrapped as WebSockets, so the handler takes part in
        // a real close handshake.
        using var serverSocket = WebSocket.CreateFromStream(server.GetStream(), new WebSocketCreationOptions { IsServer = true });
        using var clientSocket = WebSocket.CreateFromStream(client.GetStream(), new WebSocketCreationOptions { IsServer = false });

        var handling = new ListenHandler().HandleCommunication(serverSocket, CancellationToken.None);
        // A client's close completes only when the peer answers it; racing it against a 5-second
        // delay turns a missing answer into a failed assert instead of a hang.
        var closing = clientSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "done", CancellationToken.None);

        Assert.Same(closing, await Task.WhenAny(closing, Task.Delay(TimeSpan.FromSeconds(5))));
        await handling;
        Assert.Equal(WebSocketState.Closed, clientSocket.State);
    }

    // Values published in quick succession reach a subscriber one send at a time, the last one last.
    [Fact]
    public async Task APublisherSendsOneValueAtATimeAndTheNewestLast()
    {
        var socket = new RecordingSocket();
        var publisher = new NetworkObservable.Publisher<int>(0);
        var handling = publisher.HandleCommunication(socket, CancellationToken.None);
        publisher.OnNext(1);
        publisher.OnNext(2);
        // Each send takes 200 ms in RecordingSocket, so the wait leaves room for the queued values
        // to go out one after another.
        await Task.Delay(1000);
        // Abort ends the socket's pending receive with a Close, which lets the handler return.
        socket.Abort();
        await handling;
        Assert.False(socket.Overlapped);
        Assert.Equal("2", socket.Sent.Last());
    }

    /// <summary>
    /// Records each sent text message and notes whether a send started while another was still
    /// running.
    /// </summary>
    private sealed class RecordingSocket : WebSocket
    {
        private int sending;
        private readonly TaskCompletionSource closed = new();
        public bool Overlapped;
        public readonly List<string> Sent = new();
        public override WebSocketCloseStatus? CloseStatus => null;
        public override string? CloseStatusDescription => null;
        /// <summary>
        /// The state stays Open until Abort is called, then reads Aborted.
        /// </summary>
        public override WebSocketState State => closed.Task.IsCompleted ? WebSocketState.Aborted : WebSocketState.Open;
        public override string? SubProtocol => null;
        public override void Abort() => closed.TrySetResult();
        public override Task CloseAsync(WebSocketCloseStatus s, string? d, CancellationToken t) => Task.CompletedTask;
        public override Task CloseOutputAsync(WebSocketCloseStatus s, string? d, CancellationToken t) => Task.CompletedTask;
        public override void Dispose() { }

        /// <summary>
        /// Receiving blocks until Abort, then reports a Close message.
        /// </summary>
        public override async Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken t)
        {
            await closed.Task;
            return new WebSocketReceiveResult(0, WebSocketMessageType.Close, true);
        }

        public override async Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType type, bool end, CancellationToken t)
        {
            // The counter exceeds 1 only when a second send starts before the first has finished;
            // once set, Overlapped stays true.
            if (Interlocked.Increment(ref sending) > 1) Overlapped = true;
            await Task.Delay(200);
            // The list is locked because sends may finish on different threads.
            lock (Sent) Sent.Add(System.Text.Encoding.UTF8.GetString(buffer));
            Interlocked.Decrement(ref sending);
        }
    }
}
