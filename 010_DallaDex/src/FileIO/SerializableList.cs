/*
 * Provides the serializable containers and the file base class that writes them. SerializableList
 * wraps several items into one stored object. The command-sequence type keeps each device command
 * as serialized bytes, with its name in a parallel array. BinaryFileBase builds each file's path
 * from the subclass's folder, prefix, name and extension, and reads through a FileStorage shared
 * by all instances. Writes go through a wrapper that Timers.ThrottledCall builds with a 50 ms
 * interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo;
using LanmeDex;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DallaDex.FileIO
{
  [Serializable]
  public class SerializableList<TSerializableContent> : SerializableContent where TSerializableContent : SerializableContent
  {
    public List<TSerializableContent> Content = new List<TSerializableContent>();
    public bool Empty() => Content.Count() == 0;
  }

  [Serializable]
  public class SerializableDeviceCommandSequence : SerializableContent
  {
    public byte[][] Sequence = Array.Empty<byte[]>();
    public string[] SequenceNames = Array.Empty<string>();

    public SerializableDeviceCommandSequence(DeviceCommandSequence sequence) : base(sequence)
    {
      // Both arrays are filled from the same sequence in the same order, which keeps each name at
      // the index of its command bytes.
      Sequence = sequence.Select(dev => dev.Serialize().ToArray()).ToArray();
      SequenceNames = sequence.Select(dev => dev.Name).ToArray();
    }

    public DeviceCommandSequence Deserialize()
    {
      var s = new DeviceCommandSequence(Name);
      // Sequence and SequenceNames are read by the same index, so both arrays must have the same
      // length. Each stored frame is subsystem, 0xFF marker, parameters.
      for (int i = 0; i < Sequence.Count(); i++)
        s.Add(new DeviceCommand(Sequence[i][0], Sequence[i].Skip(2).ToArray()).Named(SequenceNames[i]));
      return s;
    }

  }

  public abstract class FileBase : IHasName
  {
    public abstract string Name { get; }
    /// <summary>
    /// With folder "C:\Files\Config\", prefix "PMSel_", name "My Set" and extension
    /// ".DRANOVEXConfig", this gives "C:\Files\Config\PMSel_My_Set.DRANOVEXConfig".
    /// </summary>
    public string Path => $"{Folder.Path}{Prefix}{Name.Replace(' ', '_')}{Extension}";

    public virtual string Prefix { get; } = "";

    public abstract AppExtension Extension { get; }
    public abstract Subfolder Folder { get; }


  }

  public abstract class BinaryFileBase : IHasName
  {
    /// <summary>
    /// Each instance calls ThrottledCall itself and so gets its own save wrapper around
    /// _saveToDisk.
    /// </summary>
    public BinaryFileBase()
    {
      // ThrottledCall replaces this placeholder with the throttled wrapper.
      saveThrottled = (SerializableContent content) => { };
      Timers.ThrottledCall(TimeSpan.FromMilliseconds(50), _saveToDisk, out saveThrottled);
    }

    private Action<SerializableContent> saveThrottled;
    protected void SaveToDisk(SerializableContent content) => saveThrottled(content);
    private void _saveToDisk(SerializableContent content) => storage.Save(this, content);
    private static FileStorage storage = new FileStorage();
    /// <summary>
    /// Returns false and leaves content at its default when storage cannot read the file or the
    /// file holds a different type. Only the type mismatch is logged, together with the file's
    /// path.
    /// </summary>
    protected bool TryRead<TSerializableContent>(out TSerializableContent content) where TSerializableContent : SerializableContent
    {
      content = default;

      if (!storage.TryRead(this, out var read))
        return false;

      if (read is not TSerializableContent type)
      {
        var err = new FileIOException(read.Summerize());
        Serilog.Log.Error(err, "Error loading " + Path);
        return false;
      }

      content = type;
      return true;
    }

    public abstract string Name { get; }
    public abstract AppExtension Extension { get; }
    public abstract Subfolder Folder { get; }
    public abstract bool IsEmpty();

    public virtual string Prefix { get; } = "";
    /// <summary>
    /// Built from virtual members, so a subclass must have its Name ready before calling TryRead;
    /// ParameterSelectionFile assigns Name first for this reason.
    /// </summary>
    public string Path => $"{Folder.Path}{Prefix}{Name.Replace(' ', '_')}{Extension}";
  }
}
