/*
 * One rendered documentation page: a stylesheet string, a header and a content item, all settable.
 * Header resolves to DocItem.Header through the using static import.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Logging.Tracing;
using static NorleRo.MetaProgramming.Documentations.DocItem;
using static NorleRo.MetaProgramming.Documentations.DocItem.Header;

namespace NorleRo.MetaProgramming.Documentations;

public interface IDocumentationRender
{
	public string CSS { get; set; }
	public Header Header { get; set; }
	public DocItem Content { get; set; }
}
