/*
 * Tree nodes are entries with an ID, a Parent ID and an Index, and Root is the node with ID 0 and
 * parent 0. NodeStruct<TObject> adds a fixed value and NullableNode<TValue> a value that may be
 * absent. The extension methods turn entries, ID holders and plain nodes into these node kinds.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Structures;

public class NodeStruct : DeviceConfigEntry, IEquatable<NodeStruct>{

    /// <summary>
    /// Root builds a fresh node on each read, so two reads are distinct objects, though Equals
    /// treats them as equal.
    /// </summary>
    public static NodeStruct Root => new (0, 0);
    public int Parent { get; set; } = 0;
    public int Index { get; set; } = 0;

    public NodeStruct(int myID, string name, int parentID) : base(myID, name){
        this.Parent = parentID;
    }
    public NodeStruct(int myID, int parentID) : this(myID, "", parentID) { }

    public NodeStruct(IEntry other, int parentID) : base(other){
        this.Parent = parentID;
    }

    public NodeStruct(NodeStruct other) : this(other, other.Parent) {
        Index = other.Index;
    }

    /// <summary>
    /// Name and any carried value play no part: a node with ID 5, Index 0 and Parent 2 equals every
    /// other node with those three numbers.
    /// </summary>
    public virtual bool Equals([AllowNull] NodeStruct other) 
        => other != null && this.ID == other.ID && this.Index == other.Index && this.Parent == other.Parent;
}

[DebuggerDisplay("ID:{ID}, Parent:{Parent}, Value:{Value}")]
public class NodeStruct<TObject>: NodeStruct, IEntry<TObject>
{
    public TObject Value { get; }
    public NodeStruct(int id, int parent, TObject obj):base(id, parent)
    {
        this.Value = obj;
    }
    public NodeStruct(NodeStruct other, TObject content) : base(other)
    {
        this.Value = content;
    }

    public NodeStruct(int myID, string name, int parentID, TObject value) : base(myID, name, parentID)
    {
        this.Value = value;
    }

    public NodeStruct(IEntry other, int parentID, TObject value) : base(other, parentID) {
        this.Value = value;
    }
}

public class NullableNode<TValue> : NodeStruct, INullableEntry<TValue>
{
    /// <summary>
    /// For reference types HasValue is false when no value was passed or null was given; for a
    /// value type the stored default is never null, so it is true.
    /// </summary>
    public bool HasValue => Value != null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TValue? value = default(TValue);
    public TValue? Value => value;

    public NullableNode(NodeStruct other ):base(other)
    { }
    public NullableNode(IEntry other, int parentID ):base(other, parentID)
    { }
    public NullableNode(NodeStruct other, TValue value):base(other)
    {
        this.value = value;
    }
    public NullableNode(IEntry other, int parentID, TValue value) : base(other, parentID)
    {
        this.value = value;
    }
}

public static class NodeStructExtensions {
    public static NodeStruct<TValue> AddValue<TValue>(this NodeStruct self, TValue value)
        => new NodeStruct<TValue>(self, value);

    public static NodeStruct AsNode(this IHasID self, string name, int parent, int index = 0)
        => new NodeStruct(self.ID, name, parent) { Index = index};

    public static NodeStruct AsNode(this IEntry self, int parent, int index = 0)
        => new NodeStruct(self, parent) { Index = index};

    /// <summary>
    /// AsValueNode takes the name from the caller, while the AsNode&lt;TType&gt; overload below
    /// reads it from the item's Name; both store the item itself as the node's value.
    /// </summary>
    public static NodeStruct<TType> AsValueNode<TType>(this TType self,string name, int parent, int index = 0) where TType : IHasID
            => new NodeStruct<TType>(self.ID, name, parent, self) { Index = index};

    public static NodeStruct<TType> AsNode<TType>(this TType self, int parent, int index = 0) where TType : IHasID, IHasName
                => new NodeStruct<TType>(self.ID, self.Name, parent, self) { Index = index};

    public static NullableNode<TValue> AsNullableNode<TValue>(this NodeStruct self, TValue value)
        => new NullableNode<TValue>(self, value);

    public static NullableNode<TValue> AsNullableNode<TValue>(this NodeStruct self)
        => new NullableNode<TValue>(self);
}
