/*
 * Holds a static text describing the byte-field serialization scheme, exposed through Description
 * on a class typed as both a Document and a Marker of the documentation-note types.
 */
namespace LanmeDex.Classes
{
    public class ByteFieldDocumentation : NorleRo.MetaProgramming.Documentations.DocumentationNote.Document, NorleRo.MetaProgramming.Documentations.DocumentationNote.Marker
    {
        /// <summary>
        /// The verbatim string keeps its line breaks and indentation as written; its text uses '#'
        /// headings, '#link', '#uses', '#core', '#type' and '#warning' tags and '$see[...]'
        /// references, and it is built once when the getter-only property is first initialized.
        /// </summary>
        public static string Description { get; } =
@"# [ByteField] ByteFields is a base class that can be serialized into byte[] ($see[ByteArray]) if defined in a certain way
    
    # Rules
        - only public **fields** will be serialized
        - fields **must** be primitive 
            #link [FastArraySetter]
            #link [FastArrayExtractor]
        - a [BytePositionAttribute] must be given
    
    # Serialization
        #core [CreateConstructor] factory methods to access anaylzers
            Validation will fail if given type is not a typeof ByteField

        #type [ByteFieldAnalyzer]
            - looks at pattern complient fields and looks for their position in the array $see[BytePositionAttribute]
            - compiles a objects that has a Serializer + Deserializer $see[ByteFieldCtor]

            #uses [ByteFieldPositionAnalyzer] sorts fields into correct order of the byte array
            #uses [ByteFieldAccessCompiler] overengineered solution to make serializers way faster than with reflection
                #warning [FastArraySetter] determine what types can be serialized 
                #warning [FastArrayExtractor] determine what types can be deserilized

# [ByteFieldCtor] result type after ByteField compilation
    - every compiled field will be cached at runtime
    - used for data serialization and modeling protocol packets        
                          ";
    }
}
