/*
 * Edits source text by zero-based line number: one pass drops runs of lines, another inserts
 * generated code before given lines, indented to match nearby code. Both passes sort their
 * requests by line number and walk the lines once, taking the next request as each one is reached.
 * The WriteFile overloads read a file, apply one kind of edit and write the result to the same or
 * another path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.FileSystem;
using NorleRo.Linq;

namespace NorleRo.SourceGenerators;

public class SourceFileWriter
{
    public class Input
    {
        public int LineNumber;
    }

    public class Inserter : Input
    {
        public Parsers.SourceCode Code;
    }

    public class Remover : Input
    {
        public int LineCount;
    }

    public IEnumerable<string> Remove(IEnumerable<Remover> input, IEnumerable<string> lines)
    {
        // Requests are consumed strictly in sorted order, one at a time.
        List<Remover> tokens      = input.OrderBy(x => x.LineNumber).ToList();
        // Starts at -1 so the first line becomes 0.
        int          lineNumber   = -1;
        int?         removeCount  = null;
        var             current      = tokens.PopIfAvailable();

        foreach (string line in lines)
        {
            lineNumber++;

            if (removeCount != null)
            {
                if (--removeCount == 0)
                {
                    removeCount = null;
                    current     = tokens.PopIfAvailable();
                }
            }
            else if (current.HasValue && current.Value.LineNumber == lineNumber)
            {
                removeCount = current.Value.LineCount - 1;

                if (removeCount <= 0)
                {
                    removeCount = null;
                    current     = tokens.PopIfAvailable();
                }
            }
            else
                yield return line;
        }
    }

    /// <summary>
    /// By default any line whose first non-whitespace character is a closing brace ends a block; it
    /// is virtual so subclasses can change the rule.
    /// </summary>
    protected virtual bool blockEnd(string line) => line.TrimStart().StartsWith("}");

    public IEnumerable<string> Insert(IEnumerable<Inserter> input, IEnumerable<string> lines)
    {
        List<Inserter> tokens    = input.OrderBy(x => x.LineNumber).ToList();
        var             current   = tokens.PopIfAvailable();
        string[] unwrappedLines = lines.ToArray();

        for (int lineNumber = 0; lineNumber < unwrappedLines.Length; lineNumber++)
        {
            string line = unwrappedLines[lineNumber];

            // The loop lets several requests share one line; the stable sort keeps their input
            // order, and their code goes in before that line. Requests past the last line are
            // never written.
            while (current.HasValue && current.Value.LineNumber == lineNumber)
            {
                string? nextLine    = lineNumber + 1 < unwrappedLines.Length ? unwrappedLines[lineNumber + 1] : null;
                if(nextLine == "")
                    nextLine = null;

                string? indentation = nextLine != null && !blockEnd(nextLine) ? getIndentation(nextLine) : getIndentation(line);

                foreach (string insertLine in current.Value.Code.Source)
                    yield return indentation + insertLine;

                current= tokens.PopIfAvailable();
            }

            yield return line;
        }
    }

    /// <summary>
    /// With no newFile the source file itself is overwritten.
    /// </summary>
    public void WriteFile(IEnumerable<Remover> input, FilePath file, FilePath? newFile = null)
    {
        newFile ??= file;
        newFile.WriteFile(Remove(input, file.ReadAllLines()));
    }

    public void WriteFile(IEnumerable<Inserter> input, FilePath file, FilePath? newFile = null)
    {
        newFile ??= file;
        newFile.WriteFile(Insert(input, file.ReadAllLines()));
    }

    /// <summary>
    /// Collects the leading spaces and tabs in their original mix and order; a line of only
    /// whitespace yields all of it.
    /// </summary>
    private string getIndentation(string line)
    {
        string returnValue = "";
        foreach (char c in line)
        {
            if (c == ' ')
                returnValue += c;
            else if (c == '\t')
                returnValue += c;
            else
                break;
        }

        return returnValue;
    }
}
