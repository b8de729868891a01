using DallaDex;
using DallaDex.DataAccess;
using DallaDex.FileIO;
using IxdaVel;
using IxdaVel.Driver;
using IxdaVel.Types;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.CRC;
using NorleRo.FileSystem;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace FrontEndApps.Tests.DallaDex;

// The restore goes through the process-wide driver runtime that other tests set: run with the program jobs.
[Collection("ProgramJobs")]
public class BackupTests
{
    // NorleRo's path helpers take the folder from a path's separators, so the backups sit in a
    // fresh folder under the working directory, named by a relative path.
    static string newFolder() => Directory.CreateDirectory("backup-" + Guid.NewGuid().ToString("N")).Name;

    // A terminal backup names its collar files relative to its own folder; a collar whose file is
    // missing comes back as a failed token, which the restore must see as failed to skip it.
    [Fact]
    public void ProviderReadsStoredCollarsBesideTheBackupAndFailsMissingOnes()
    {
        var folder = newFolder();
        var collar = new TerminalBackup.StoredCollar
        {
            CollarID = 7,
            Data = [new DeviceBackup.StoredData { Type = 1, Data = [1, 2, 3] }]
        };
        // The provider looks for the collar file where the folder's CreatePath puts it.
        File.WriteAllText(new Folder(folder).CreatePath("c7.json"),
            JsonFile.Serializer.Serialize(collar, typeof(TerminalBackup.StoredCollar)));

        var backup = new TerminalBackup();
        backup.Device.DeviceID = 42;
        backup.StoredCollars.Add(new() { CollarID = 7, Reference = "c7.json" });
        backup.StoredCollars.Add(new() { CollarID = 8, Reference = "c8.json" });
        FilePath backupPath = Path.Combine(folder, "terminal.json");
        Assert.True(StorageFormat.JSON.Store(backupPath, backup).Success);

        var files = new TerminalBackupProvider(backupPath).GetBackup(null);

        Assert.True(files.Success);
        Assert.Equal(42u, files.Value.BackupFile.Device.DeviceID);
        var tokens = files.Value.StoredCollars.ToList();
        Assert.Equal(new uint[] { 7, 8 }, tokens.Select(t => t.CollarID));
        Assert.True(tokens[0].Success);
        Assert.Equal(new byte[] { 1, 2, 3 }, tokens[0].Content.Data.Single().Data);
        Assert.False(tokens[1].Success);
        Assert.Null(tokens[1].Content);
    }

    // The hashed format stores the SHA of the backup's key; a file whose key fields were changed
    // afterwards no longer reads.
    [Fact]
    public void HashedBackupRejectsAChangedFile()
    {
        FilePath path = Path.Combine(newFolder(), "terminal.json");
        var backup = new TerminalBackup();
        backup.Device.DeviceID = 42;
        backup.Config.Factory = [1, 2, 3, 4];

        Assert.True(StorageFormat.SHACrypto.Store(path, backup).Success);
        Assert.True(StorageFormat.SHACrypto.Read<TerminalBackup>(path).Success);

        backup.Device.DeviceID = 43;
        StorageFormat.JSON.Store(path, backup);
        Assert.False(StorageFormat.SHACrypto.Read<TerminalBackup>(path).Success);
    }

    // A terminal that answers its collar list and nothing else, so every collar data write or removal fails.
    sealed class ListOnlyTerminal(params uint[] collars) : IHardwareServices.In, ICommHandle
    {
        readonly Queue<byte> rx = new();
        public ISignal HardwareChanged { get; } = new Signal();
        public Task<List<CommIdentifier>> GetConnectedCommIdentifiers() => Task.FromResult(new List<CommIdentifier>());
        public Task<Failable<ICommHandle>> Connect(HardwareIdentifier id, ICancelRequest cancel) => Task.FromResult<Failable<ICommHandle>>(new ListOnlyTerminal(collars));
        public CommIdentifier CommIdentifier { get; } = new();
        public HardwareIdentifier ConnectedDevice { get; } = new(9, DRANOVEXDeviceType.HandHeldW_BT, CommType.USB, new CommIdentifier());
        public bool IsOpen => true;
        public Task<Failable> Send(ByteArray cmd, string name)
        {
            // The list command (0x80) is echoed with code 0, then the header (count at bytes 5-6), then the 5-byte entries with CRC.
            byte[] sent = (byte[])cmd;
            byte[] header = [.. sent[..11], 0];
            header[6] = (byte)collars.Length;
            byte[] list = collars.SelectMany(id => BitConverter.GetBytes(id).Append((byte)0)).ToArray();
            if (rx.Count == 0 && sent[0] == 0x80)
                foreach (var b in sent[..11].Append((byte)0).Concat(header).Concat((byte[])CRCAlgorithms.AppendDefaultCRC(new ByteArray(list))))
                    rx.Enqueue(b);
            return Task.FromResult(Failable.Ok());
        }
        public Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
            => Task.FromResult<Failable<ByteArray>>(rx.Count < cnt ? new TimeoutException(name) : new ByteArray(Enumerable.Range(0, cnt).Select(_ => rx.Dequeue()).ToArray()));
        public Task ReadFlush() => Task.CompletedTask;
        public void Dispose() { }
    }

    // Restoring a collar whose data the terminal does not take must report the restore as failed,
    // so the recovery does not mark the collar completed.
    [Fact]
    public async Task RestoreOfACollarFailsWhenItsDataWriteFails()
    {
        ContentLibrary.Enable(new ListOnlyTerminal());
        var terminal = new DRANOVEXDevice(new HardwareIdentifier(9, DRANOVEXDeviceType.HandHeldW_BT, CommType.USB, new CommIdentifier()));
        var collar = new TerminalBackup.StoredCollar { CollarID = 7, Data = [new DeviceBackup.StoredData { Type = (byte)VASDataType.Mortality, Data = new byte[512] }] };

        var result = await new TerminalBackupAccess.Write().RestoreStoredCollar(terminal, collar);

        Assert.False(result.Success);
    }

    // Clearing the terminal's collars must report a removal the terminal did not take.
    [Fact]
    public async Task ClearingAllCollarsFailsWhenARemovalFails()
    {
        ContentLibrary.Enable(new ListOnlyTerminal(7));
        var terminal = new DRANOVEXDevice(new HardwareIdentifier(9, DRANOVEXDeviceType.HandHeldW_BT, CommType.USB, new CommIdentifier()));

        var result = await new TerminalBackupAccess.Write().ClearAllCollarData(terminal);

        Assert.False(result.Success);
    }
}
