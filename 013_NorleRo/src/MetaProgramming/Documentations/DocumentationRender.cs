/*
 * Holds the optional CSS, header and content shared by renderable documentation nodes.
 */
namespace NorleRo.MetaProgramming.Documentations;

public class DocumentationRender : IDocumentationRender
{
    public string? CSS { get; set; }
    public DocItem.Header? Header { get; set; }
    public DocItem? Content { get; set; }
}
