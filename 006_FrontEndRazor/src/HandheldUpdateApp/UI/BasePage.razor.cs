/*
 * Gives the page an injected Handle of type dependency, a public Binding State and a private
 * QueryState over that binding, both created empty.
 */
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;

namespace HandheldUpdateApp.UI
{
    public partial class BasePage
    {
        [Inject]
        public dependency Handle { get; set; }

        public Binding State { get; set; } = new();

        private QueryState Query { get; set; } = new();


        public class Binding : ComponentBinding
        {
        }

        public class QueryState : Query<Binding>
        {
        }
    }
}
