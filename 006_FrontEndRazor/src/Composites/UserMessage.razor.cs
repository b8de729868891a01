/*
 * Splits the Text parameter into line, list and linebreak tokens and renders them through the base
 * class's paragraph builder.
 */
using Microsoft.AspNetCore.Components;
using NorleRo.Generics;
using static FrontEnd.Razor.Composites.UserMessage;

namespace FrontEnd.Razor.Composites;
public class UserMessage : TextBlocks
{
    #region Binding
    [Parameter] public string Text { get; set; } = "";
    #endregion

    #region I'm a fake record
    public record token
    {
        public record line(string Text) : token;
        public record list : token { public List<string> Items { get; } = new(); }
        public record linebreak : token;
    }
    #endregion

    public UserMessage() : base()
    {
        // Assigned as a delegate so Text is tokenized again at each render, after the parameters
        // have been applied.
        Content = () => _userMessage(tokenize(Text));
    }

    private token[] tokenize(string Text)
    {
        var 
           isListItem = (string s) => s.TrimStart().StartsWith("-");
        var buffer = new List<token>();
        Optional<token.list> currentList = new();

        foreach (var row in Text.Split("\n"))
        {
            // Splitting on \n leaves a trailing \r on CRLF rows, so a blank CRLF row arrives as
            // \r; a linebreak does not close an open list, so later items join the same list.
            if (row == "" || row == "\r")
                buffer.Add(new token.linebreak());
            else if (isListItem(row))
            {
                if (!currentList.HasValue)
                {
                    currentList.Value = new();
                    buffer.Add(currentList);
                }
                currentList.Value.Items.Add(row);
            }
            else
            {
                buffer.Add(new token.line(row));
                // A plain line ends the current list, so the next list item starts a new list
                // token.
                if (currentList.HasValue)
                    currentList.Clear();
            }
        }

        return buffer.ToArray();
    }
}
