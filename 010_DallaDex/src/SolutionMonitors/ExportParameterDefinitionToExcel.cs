/*
 * Declares a class holding only an empty parameterless constructor.
 */
namespace DallaDex.SolutionMonitors;

public class ExportParameterDefinitionToExcel
{
	public ExportParameterDefinitionToExcel()
	{
	}
}
