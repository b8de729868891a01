/*
 * Reads text as an array of lines with a cursor. Consuming advances a TextEnumerator, and
 * GetRemainder snapshots a new enumerator at the next unread line, carrying its absolute offset
 * and the shared history buffer. Consumers try to match at the current line and return the
 * remainder, so parsing proceeds by replacing the enumerator instead of rewinding it.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.Parsers;
public class TextConsumer : ITextConsumer
{
    /// <summary>
    /// Input passes through Enumerate first, which subclasses can override to filter or rewrite
    /// lines before they are copied.
    /// </summary>
    public virtual ITextEnumerator GetEnumerator(IEnumerable<string> input) => new TextEnumerator(Enumerate(input));
    protected virtual IEnumerable<string> Enumerate(IEnumerable<string> input) => input;
    public virtual bool TryConsume(ITextEnumerator input, out ITextEnumerator remainder)
    {
        remainder = input;
        return false;
    }
}
public class TextConsumer<TOutput> : TextConsumer, ITextConsumer<TOutput>
{
    /// <summary>
    /// This overload always fails; typed consumers do their matching in the overload that also
    /// returns a value.
    /// </summary>
    public sealed override bool TryConsume(ITextEnumerator input, out ITextEnumerator remainder)
    {
        remainder = input;
        return false;
    }

    public virtual bool TryConsume(ITextEnumerator input, out TOutput match, out ITextEnumerator remainder)
    {
        match = default;
        remainder = input;
        return false;
    }
}

public static class ITextConsumerExtensions
{
    /// <summary>
    /// Tries the consumer at each position, advancing one line after each failure. With lines a, b,
    /// c and a match only at b, it returns that match and the consumer's remainder.
    /// </summary>
    public static bool TryConsumeOnce<TOutput>(this ITextConsumer<TOutput> self, ITextEnumerator input, out TOutput match, out ITextEnumerator remainder)
    {
        for (; input.Any(); input = input.ConsumeLine())
        {
            if (self.TryConsume(input, out match, out remainder))
            {
                return true;
            }
        }

        remainder = input.GetRemainder();
        match = default;
        return false;
    }


    /// <summary>
    /// Splits on "\n" only, so lines from CRLF text keep a trailing "\r".
    /// </summary>
    public static bool TryConsumeText<TOutput>(this TextConsumer<TOutput> self, string text, out TOutput result)
    {
        return self.TryConsume(self.GetEnumerator(text.Split("\n")), out result, out var _);
    }
}

public interface ITextEnumerator
{
    public static ITextEnumerator Empty { get; } = new TextEnumerator([]);
    public bool Any();
    public string CurrentLine { get; }
    public IEnumerable<string> Peek();
    public IEnumerable<string> Consume();
    public ITextEnumerator GetRemainder();



    public interface Source
    {
        int TotalOffset { get; }
        string[] Source { get; }
    }
}
[DebuggerDisplay("[L{TotalOffset}] {CurrentLine}")]
public class TextEnumerator : ITextEnumerator, ITextEnumerator.Source
{
    public string[] Source { get; }

    /// <summary>
    /// localOffset counts the lines consumed from this instance, and totalOffset is where its first
    /// line sat in the original. After 3 lines, then 2 more in the remainder, TotalOffset is 5.
    /// </summary>
    internal int localOffset = 0;
    internal int totalOffset { get; init; } = 0;

    // offset in the original source
    public int TotalOffset => totalOffset + localOffset;

    // previous read lines
    RingBuffer<string> buffer { get; set; } = new(10);

    public string CurrentLine { get; private set; } = "";
    public TextEnumerator(IEnumerable<string> source)
    {
        Source = source.ToArray();

        if (source.Any())
            CurrentLine = Source[0];
    }

    public bool Any()
        => localOffset < Source.Length;

    string CurrentText
        => debugText();

    string debugText()
    {
        string result = string.Join("\n", buffer);

        result += $"\n -> {CurrentLine}\n";
        if (localOffset + 4 < Source.Length)
        {
            result += string.Join("\n", Peek().Skip(1).Take(3));
        }

        return result;
    }

    public IEnumerable<string> Peek()
    {
        return Source;
    }

    /// <summary>
    /// Lines are yielded lazily. Each pulled line bumps localOffset, sets CurrentLine and is
    /// recorded in the buffer, so ConsumeLine takes only the first line and leaves localOffset at
    /// 1.
    /// </summary>
    public IEnumerable<string> Consume()
    {
        foreach (var line in Source)
        {
            ++localOffset;
            CurrentLine = line;
            buffer.Add(line);
            yield return line;
        }
    }
    /// <summary>
    /// The buffer is passed by reference, so the history of read lines continues across remainders.
    /// </summary>
    public ITextEnumerator GetRemainder()
    {
        return new TextEnumerator(Source.Skip(localOffset))
        {
            totalOffset = TotalOffset,
            buffer = this.buffer,
        };
    }
}
public static class ITextEnumeratorExtensions
{
    /// <summary>
    /// Counts only leading spaces and stops at a tab, so "   x" gives 3 with trimmed set to "x".
    /// </summary>
    public static int CountIndentations(this ITextEnumerator self, out string trimmed)
    {
        trimmed = self.CurrentLine;
        int level = 0;
        while (trimmed.StartsWith(' '))
        {
            trimmed = trimmed[1..];
            ++level;
        }
        return level;
    }

    /// <summary>
    /// Each step replaces self with a remainder one line later, so ConsumeLines(2) on a, b, c ends
    /// at c. A count of zero or less returns a copy at the same position.
    /// </summary>
    public static ITextEnumerator ConsumeLines(this ITextEnumerator self, int count)
    {
        while (count-- > 0)
        {
            self = self.ConsumeLine();
        }

        return self.GetRemainder();
    }

    public static ITextEnumerator ConsumeLine(this ITextEnumerator self, out string line)
    {
        // The line is null when no lines remain.
        line = self.Consume().FirstOrDefault();
        return self.GetRemainder();
    }
    public static ITextEnumerator ConsumeLine(this ITextEnumerator self)
    {
        self.Consume().FirstOrDefault();
        return self.GetRemainder();
    }
}
public static class TextEnumeratorQueries_OR
{
    /// <summary>
    /// Each query is true when the current line passes the test for any item, and false when there
    /// are no items.
    /// </summary>
    public static bool NextLineContains(this ITextEnumerator consumer, params string[] items)
        => items.Any(consumer.CurrentLine.Contains);

    public static bool NextLineStartsWith(this ITextEnumerator consumer, params string[] items)
        => items.Any(consumer.CurrentLine.StartsWith);
    public static bool NextLineEndsWith(this ITextEnumerator consumer, params string[] items)
        => items.Any(consumer.CurrentLine.EndsWith);
}

public class LineConsumer<TValue> : TextConsumer<TValue>
{
    public virtual bool TryConsume(string line, out TValue match)
    {
        match = default;
        return false;
    }

    /// <summary>
    /// On success this advances exactly one line. Otherwise the base returns default and the input
    /// unchanged.
    /// </summary>
    public sealed override bool TryConsume(ITextEnumerator input, out TValue match, out ITextEnumerator remainder)
    {
        if (TryConsume(input.CurrentLine, out match))
        {
            remainder = input.ConsumeLine();
            return true;
        }

        return base.TryConsume(input, out match, out remainder);
    }
}
