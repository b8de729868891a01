/*
 * Reads YAML-like lines into a JSON element tree, then into a typed object by writing the tree as
 * JSON and deserializing that. Tokenize tries the array, object and property matchers in that
 * order at each position. The object and array matchers cut out an indented block and feed it back
 * through one shared static parser, so nesting is handled by recursion.
 */
using System.Linq;
using NorleRo.Linq;
using NorleRo.Parsers.Languages.JSON;

namespace NorleRo.Parsers;

public sealed class YMLParser
{
    private static objectMatcher     objParser    = new objectMatcher();
    private static propMatcher       propParser   = new propMatcher();
    private static arrayMatcher arrayParser  = new arrayMatcher();
    private static YMLParser         nestedParser = new YMLParser();

    public Classes.Failable<TCasted> Deserialize<TCasted>(string[] input, Type castType = null)
    {
        try
        {
            var tokenised = new JSONElement() { Root = TokenizeObject(input) };
            // Conversion goes through JSON text; a failed conversion and any thrown exception both
            // come back as the Failable's error.
            if (FileSystem.JsonFile.TryDeserialize<TCasted>(tokenised.SerializeToJson(""), out var casted))
                return casted;

            return new Exception("Could not cast stuff");
        }
        catch (Exception e)
        {
            return e;
        }
    }

    public JSONElement.Object TokenizeObject(string[] input)
    {
        return new JSONElement.Object()
        {
            Name   = "",
            Fields = Tokenize(input).ToList()
        };
    }

    public JSONElement.Node[] Tokenize(string[] input)
    {
        var results = new List<JSONElement.Node>();
        var text    = (ITextEnumerator)new YMLEnumerator(input);

        while (text.Any())
        {
            // Arrays are tried before objects because both start with a key line ending in a
            // colon.
            if (arrayParser.TryConsume(text, out var array, out text))
            {
                results.Add(array);
                continue;
            }

            if (objParser.TryConsume(text, out var obj, out text))
            {
                results.Add(obj);
                continue;
            }

            if (propParser.TryConsume(text, out var prop, out text))
            {
                results.Add(prop);
                continue;
            }

            // A line that no matcher accepts ends tokenizing, and the rest of the text is dropped.
            break;
        }

        return results.ToArray();
    }

    private class objectMatcher : YMLConsumer<JSONElement.Object>
    {
        private static propMatcher property = new propMatcher();

        public override bool TryConsume(ITextEnumerator input, out JSONElement.Object match,
            out ITextEnumerator          remainder)
        {
            remainder = input;
            match     = new JSONElement.Object() { Name = "", Fields = new List<JSONElement.Node>() };

            if (!ConsumeScope(input, out var scope, out remainder))
                return false;

            // The block's lines are tokenized as a new document; an empty result rejects the match
            // and restores the position.
            var result = nestedParser.Tokenize(scope.values);

            if (result.Any())
            {
                match = new JSONElement.Object() { Name = scope.Key, Fields = result.ToList() };
                return true;
            }

            remainder = input;
            return false;
        }
    }

    private class arrayMatcher : YMLConsumer<JSONElement.Array.Objects>
    {
        public override bool TryConsume(ITextEnumerator input, out JSONElement.Array.Objects match,
            out ITextEnumerator            remainder)
        {
            remainder = input;
            match     = new JSONElement.Array.Objects() { Name = "" };

            if (!ConsumeScope(input, out var scope, out var scopeRemainder))
                return false;

            var  arrayObjs = new List<string>();
            ITextEnumerator text = new YMLEnumerator(scope.values);

            while (text.Any())
            {
                // Each item must start with "-" and end with a colon, so "- name:" heads an item
                // whose deeper lines are its fields, while a plain "- value" line stops the list.
                if (!text.CurrentLine.Trim().StartsWith("-"))
                    break;

                if (!ConsumeScope(text, out var arrayObj, out text))
                    break;

                // The key "- a" keeps its leading space after the dash is trimmed, so the item
                // lines " a:" and "  x: 1" still tokenize as object "a" with field x.
                var arrayObjTokenize = $"{arrayObj.Key.TrimStart('-')}:";

                arrayObjs.Add(arrayObjTokenize);
                arrayObjs.AddRange(arrayObj.values);
            }

            var fields = nestedParser.Tokenize(arrayObjs.ToArray()).SelectType<JSONElement.Object>().ToList();

            match = new JSONElement.Array.Objects() { Name = scope.Key, Items = fields };

            // Without any dash item the match fails with the position unchanged, letting the
            // object matcher try the same key.
            if (arrayObjs.Any())
            {
                remainder = scopeRemainder;
                return true;
            }

            return false;
        }
    }

    private class propMatcher : YMLConsumer<JSONElement.DataField>
    {
        public override bool TryConsume(ITextEnumerator input, out JSONElement.DataField match,
            out ITextEnumerator           remainder)
        {
            match     = new JSONElement.DataField() { Name = "" };
            remainder = input;

            var indentCount = countIndentations(input.CurrentLine, out var trimmed);

            // When Peek yields a second line, it must share this line's indentation, so a key
            // followed by an indented block is left to the other matchers.
            if (input.Peek().Count() > 1)
            {
                var nextLine = input.Peek().Skip(1).First();
                var nextIndentCount = countIndentations(nextLine, out trimmed);

                if (indentCount != nextIndentCount)
                    return false;
            }

            // Exactly one colon is needed: "port: 80" gives name "port" and text "80", while "at:
            // 10:30" splits into three parts and falls to the base consumer.
            var token = input.CurrentLine.Split(':');

            if (token.Length == 2)
            {
                match = new JSONElement.DataField()
                {
                    Name  = token[0].Trim(),
                    Value = new JSONElement.Data.Text() { Value = token[1].Trim() }
                };

                remainder = input.ConsumeLine();
                return true;
            }

            return base.TryConsume(input, out match, out remainder);
        }
    }
}
