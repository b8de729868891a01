/*
 * Attribute types that annotate code with test-related notes, nested in the static TestNote class
 * and grouped further in ClassNeedsConstructor and DoesAutomaticLinking. Each derives from the
 * abstract TestNoteAttribute, which collects TestNoteSpec qualifiers in a list. Subclasses that
 * call the base constructor with a spec start with exactly that one qualifier, the others start
 * with an empty list. Some subclasses also record a type or property name that can be read back
 * through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Types;

namespace NorleRo.Testing;
public static class TestNote
{
    /// <summary>
    /// Repeats and inheritance are allowed here; subclasses that declare their own AttributeUsage
    /// replace these settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public abstract class TestNoteAttribute : Attribute
    {
        /// <summary>
        /// The initializer runs before any constructor body, so the single-spec constructor adds to
        /// a ready list and the parameterless one leaves it empty; the public setter allows
        /// replacing the list.
        /// </summary>
        public List<TestNoteSpec> Qualifiers { get; set; } = new List<TestNoteSpec>();

        public TestNoteAttribute(TestNoteSpec qualifer)
        {
            Qualifiers.Add(qualifer);

        }
        public TestNoteAttribute()
        {
        }
    }
    public class UntestedDebuggerSkip : TestNoteAttribute { }
    public class PatternMatching : TestNoteAttribute
    {
        public Type? MatchesType { get; }
        public PatternMatching(Type matchesType)
        {
            MatchesType = matchesType;
        }
    }
    /// <summary>
    /// Generic shortcut: the type argument becomes MatchesType.
    /// </summary>
    public class PatternMatching<TBase> : PatternMatching
    {
        public PatternMatching() : base(typeof(TBase))
        {
        }
    }
    public class ThrowsRunTimeError : TestNoteAttribute { }
    public class MustHavePropOfName : TestNoteAttribute
    {
        public MustHavePropOfName(string propname)
        {

        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class HasNameReference : TestNoteAttribute { }



    /// <summary>
    /// Narrows usage to fields and properties, while its base HasNameReference allows only classes
    /// and interfaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class IsReferencedByName : HasNameReference
    {
        public IsReferencedByName(string propName)
        {
            this.PropName = propName;
        }

        public string PropName { get; }
    }

    /// <summary>
    /// Widens usage back to all targets and adds the referenced type alongside the property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ReferencesPropName : IsReferencedByName
    {
        public ReferencesPropName(Type reference, string propName) : base(propName)
        {
            Reference = reference;
        }
        public Type Reference { get; }
    }

    public class SubclassesMustBeSerializable : TestNoteAttribute
    {
        /// <summary>
        /// Qualifiers holds exactly one entry, AllSubClasses.
        /// </summary>
        public SubclassesMustBeSerializable() : base(TestNoteSpec.AllSubClasses)
        {

        }
    }

    public class SealedInheritance : TestNoteAttribute { }

    public class PathMustBeDefined : TestNoteAttribute
    {
        public PathMustBeDefined() : base(TestNoteSpec.DirectSubclass)
        {

        }
    }
    public class UsesActivator : TestNoteAttribute
    {
        public Type activatingType { get; set; }
        public UsesActivator(Type activatingType)
        {
           this.activatingType = activatingType;
        }

    }

    public class Singleton : TestNoteAttribute
    {

    }

    public static class ClassNeedsConstructor
    {
        public class Default : TestNoteAttribute
        {
            /// <summary>
            /// Both constructor notes add the AllInheritingClasses qualifier.
            /// </summary>
            public Default() : base(TestNoteSpec.AllInheritingClasses)
            {

            }
        }
        public class WithArguments : TestNoteAttribute
        {
            public WithArguments(params Type[] args) : base(TestNoteSpec.AllInheritingClasses)
            {

            }
        }
    }

    public static class DoesAutomaticLinking
    {
        public abstract class AutomaticLinkingAttribute : TestNoteAttribute
        {

        }
        public class AsArgument : AutomaticLinkingAttribute { }
        public class AsCaller : AutomaticLinkingAttribute { }
    }




}
