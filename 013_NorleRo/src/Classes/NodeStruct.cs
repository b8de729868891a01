/*
 * Node records for a flat, parent-linked tree. NodeStruct adds a parent ID and a sibling Index to
 * the entry it extends. NodeStruct<TObject> adds a read-only payload, and NullableNode<TValue>
 * adds a payload that may be absent. Equality and hashing use only ID, Index and Parent, so a name
 * or payload never affects them. The extension methods turn IDs, entries or ID-bearing objects
 * into nodes, setting Index after construction (default 0).
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
        public class NodeStruct : DeviceConfigEntry, IEquatable<NodeStruct>
        {
	        /// <summary>
	        /// Expression-bodied, so each read builds a new node with ID 0 and parent 0, and
	        /// callers never share one instance.
	        /// </summary>
	        public static NodeStruct Root => new NodeStruct(0,0);

	        public int Parent { get; set; }
	        
	        public int Index { get; set; }
	        
	        public NodeStruct(int          myID, string name, int parentID) : base(myID, name)
		        => Parent = parentID;

	        public NodeStruct(int          myID, int parentID) : this(myID, "", parentID) { }


	        public NodeStruct(IEntry other, int parentID) : base(other) 
		        => Parent = parentID;

	        /// <summary>
	        /// Chains to the IEntry constructor with the other node's Parent, then copies Index,
	        /// which that constructor does not set.
	        /// </summary>
	        public NodeStruct(NodeStruct other) : this(other, other.Parent) => Index = other.Index;


	        /// <summary>
	        /// Two nodes with the same ID and Parent but different Index are unequal. Value is not
	        /// compared, so typed nodes with different payloads can still be equal.
	        /// </summary>
	        public virtual bool Equals([AllowNull] NodeStruct other) 
		        => other is not null && ID == other.ID && Index == other.Index && Parent == other.Parent;

	        public override bool Equals(object? obj) 
		        => (obj as NodeStruct)?.Equals((NodeStruct?)obj) ?? false;

	        /// <summary>
	        /// Combines the same three fields that Equals compares, so equal nodes get equal
	        /// hashes.
	        /// </summary>
	        public override int GetHashCode() => HashCode.Combine(ID, Index, Parent);
        }
        
        [DebuggerDisplay("ID:{ID}, Parent:{Parent}, Value:{Value}")]
        public class NodeStruct<TObject> : NodeStruct, IEntry<TObject>
        {
	        public TObject Value { get; }
	
	        public NodeStruct(int          id, int parent, TObject        obj) : base(id, parent) => Value = obj;
	        
	        /// <summary>
	        /// Takes Parent and Index from the given node through the copy constructor, and uses
	        /// content as the payload.
	        /// </summary>
	        public NodeStruct(NodeStruct   other, TObject content) : base(other) => Value = content;
	        
	        public NodeStruct(int          myID, string name, int parentID, TObject value) : base(myID, name, parentID)
		        => Value = value;
	
	        public NodeStruct(IEntry other, int parentID, TObject value) : base(other, parentID)
		        => Value = value;
	
        }
        
        public class NullableNode<TValue> : NodeStruct, INullableEntry<TValue>
        {
	        
	        /// <summary>
	        /// Constructors without a value leave Value at its default, so for reference types
	        /// HasValue stays false.
	        /// </summary>
	        public bool HasValue => Value != null;
	        public TValue Value { get; }
            
            public NullableNode(NodeStruct other) : base(other)
            { }

            public NullableNode(IEntry other, int parentID) : base(other, parentID)
            { }

            public NullableNode(NodeStruct other, TValue value) : base(other)
	            => Value = value;

            public NullableNode(IEntry other, int parentID, TValue value) : base(other, parentID)
	            => Value = value;

        }
        
        public static class NodeStructExtensions
        {
	        public static NodeStruct<TValue> AddValue<TValue>(this NodeStruct self, TValue value) 
		        => new (self, value);
	        
	        public static NodeStruct AsNode(this IHasID self, string name, int parent, int index = 0) 
		        => new (self.ID, name, parent) {Index = index};
	        
	        public static NodeStruct AsNode(this IEntry self, int parent, int index = 0) 
		        => new (self, parent) {Index = index};
	        
	        public static NodeStruct<TType> AsValueNode<TType>(this TType self, string name, int parent, int index = 0) 
		        where TType : IHasID
		        => new (self.ID, name, parent, self) {Index = index};
	        
	        /// <summary>
	        /// Like AsValueNode, but takes the name from the object's Name property.
	        /// </summary>
	        public static NodeStruct<TType> AsNode<TType>(this TType self, int parent, int index = 0) 
		        where TType : IHasID, IHasName
		        => new (self.ID, self.Name, parent, self) {Index = index};
	        
	        public static NullableNode<TValue> AsNullableNode<TValue>(this NodeStruct self, TValue value) 
		        => new (self, value);
	        
	        public static NullableNode<TValue> AsNullableNode<TValue>(this NodeStruct self) 
		        => new (self);
        }
}
