/*
 * Holds a documentation note for the data serialization layer as one static string. The class
 * inherits DocumentationNote.Document and DocumentationNote.Marker and adds only the Description
 * property. The text is built by concatenating string literals, each ending in \r\n. Nesting is
 * written as leading spaces, and tags such as #type, #core, #print and $see[...] appear in the
 * text.
 */
using NorleRo.MetaProgramming.Documentations;

namespace LanmeDex.Data;

/// <summary>
/// Has no member besides Description, so any behaviour beyond holding the text comes from the two
/// DocumentationNote base types.
/// </summary>
public class DataSerializerDocumentation : DocumentationNote.Document, DocumentationNote.Marker
{
    /// <summary>
    /// The text covers IDataDeserializer, DRANOVEXData and IFieldData in that order. It also names
    /// further members and types; read it as prose, not as a list that matches this code. Editing a
    /// literal changes the rendered layout, since the line breaks and indentation are part of the
    /// strings.
    /// </summary>
    public static string Description {get;} =
        "#[IDataDeserializer] Composes knowledge how to convert input arrays into their data interpretation\r\n" +
        "    #core [GetDeserializer factory method to construct a serialzer for a given type\r\n" +
        "    #type [DataModelAnalyzer] \r\n" +
        "    \r\n" +
        "    # Issues : depending on type device and/or communication method the output type may differ\r\n" +
        "        - serializer must align data correctly to their headers $see[DataBatcher] ex. Bluetooth aligns pages by 1056 instead of 512\r\n" +
        "        - devices have a specific interpretation of their data $see[DataMap] \r\n" +
        "        - in general serializers fail hard if even a single byte is too much or too little so a correct mapping is important\r\n" +
        "\r\n" +
        "    #type [IDataDeserializer] has a compiled serializer methods and neccessary parameters\r\n" +
        "        #core [Deserialize] called by user layer, also $see[DeserializerExtensions]\r\n" +
        "        #core [AnalyzeData] Validation Method that ensures framework rules are followed\r\n" +
        "\r\n" +
        "    #print [DataMap] Parameterization of the various input variables which determine how to interpret data arrays\r\n" +
        "    \r\n" +
        "#[DRANOVEXData] only base type that will be accepted for serialization \r\n" +
        "    - aimed for direct parameter serialization into JSON or Frontend dtos (ex. by using reflection) \r\n" +
        "    - seen more as a serialization template ie. read out parameters and move struct window to the next data header of an array \r\n" +
        "\r\n" +
        "    #type [DRANOVEXData] inheriting classes may override methods based on the serialization approach\r\n" +
        "        - inheriting classes can access underlying and serialized ByteFields $see[ByteFieldDocumentation] \r\n" +
        "        - primary uses Expression Bodied Properties ex. <code>Date Time => Date.FromSeconds(_data.time) </code> for serialization\r\n" +
        "        - complex types may be set by overriding $core[SerializeProperties]\r\n" +
        "\r\n" +
        "#[IFieldData] marker pattern that overrides the default serialization with its own anaylzer \r\n" +
        "    - Property [ModelType] to indicate serialization use, typically by beeing a DRANOVEXData or a ByteField\r\n" +
        "    - can emit a single object when using $see[Single]\r\n" +
        "    - can emit many objects when using $see[Samples]                   \r\n" +
        "        \r\n" +
        "    #core [GetDeserializer] called by $see[IDataDeserializer]";
}
