/*
 * Marker attributes nested in a static container, all deriving from BadPracticeAttribute, used to
 * tag code with notes. The generic variants pass typeof their type argument to TypeReference,
 * which exposes it as Referenced, and InternalSet keeps a field name in a private field.
 */
using System;
using NorleRo.Types;

namespace NorleRo.Testing;
public static class DebugNote
{
    public class MemoryLeak : BadPracticeAttribute { }
    public class InternalSet : BadPracticeAttribute {
        private readonly string FieldName;
        public InternalSet(string fieldName) => FieldName = fieldName;
    }
    
    public class PatternMatching<TMatched> : TypeReference
    {
        public PatternMatching() : base(typeof(TMatched))
        {
        }
    }
    public class Coupling<TCoupled> :TypeReference { 
        public Coupling() : base(typeof(TCoupled)) { }
    }
    public class TypeReference :BadPracticeAttribute
    {
        public Type Referenced { get; }
        public TypeReference(Type coupled)
        {
            Referenced = coupled;
        }
    }
}
