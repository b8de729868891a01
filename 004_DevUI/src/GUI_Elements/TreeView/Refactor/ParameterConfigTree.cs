using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using DevUI.Formating;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Classes;
using NorleRo.Types;

namespace DevUI.GUI_Elements.TreeView.Refactor;

// bedeutung der columns:
// die oberste querschnitt zeile
//   name -> oberster querschnitt
//   parameter name -> primary column (alles)

//   id -> id des parameters

//   access -> zugriffstatus des parameters

//   fac -> factory wert des parameters
//   bar -> barwert des parameters
 
internal class ParameterConfigTree : TreeBindingRF
{
    public bool ShowID {get; init { field = value; columns.Clear(); CreateDefinition(); } } = true;
    public bool ShowAccess {get; init { field = value; columns.Clear(); CreateDefinition(); } } = true;

    ParameterTreeQuery query = new();
    /// <summary>
    /// The base constructor runs CreateDefinition before this body, so ShowID and ShowAccess still
    /// hold their defaults there; setting either in an initializer defines the columns again.
    /// </summary>
    public ParameterConfigTree() : base()
    {
        // The lookup is static and filled once, by the first instance, from all known parameters.
        if (lookup.Empty())
            lookup = ParameterLookup.All.ToDictionary(p => p.ID, p => p);

    }

    private static Dictionary<int, Parameter> lookup {get;set;} = new();


    public void Push(ParameterList ParameterList)
    {
        var tree = query.FromParameter(ParameterList);
    }









    /// <summary>
    /// Turns a parameter formatter into one keyed by ID; an unknown ID gives an empty string.
    /// </summary>
    protected TextProvider<int> Provide(TextProvider<Parameter> pProvider)
    {
        return id =>
            lookup.TryGetValue(id, out var param) ? pProvider(param) : (FormatedString)string.Empty;
    }

    protected TextProvider<int> ProvideAccess()
    {
        // Example: a writable user parameter reads "R/W*", a read-only one "R".
        var accessSelector = new TextProvider<Parameter>(p => 
        {
            string text = "R";
            if (p.Access.Write)
                text += "/W";
            if (p.Access.IsUserParam)
                text += "*";

            return text;
        });

        return Provide(accessSelector);
    }

    // also: node name columns + style

    protected override void CreateDefinition()
    {
        var parameterName = AddColumn("Parameter Name");

        if (ShowID)
        {
            var idCol = AddColumn("ID");

            // Example: parameter number 10 is shown as "[0xA]", 255 as "[0xFF]"; X2 pads to at
            // least two digits.
            idCol.Text = Provide(p => "[0x" + p.Definition.Parameter.ToString("X2") + "]");
        }
        if (ShowAccess)
        {
            var accessCol = AddColumn("Access");

            accessCol.Text = ProvideAccess();
        }

        // These two columns keep the default text provider.
        AddColumn("Factory Value");
        AddColumn("");
    }


    public class handle
    {
        public TextEditor Value {get;set;} = new();
        public TextEditor Info {get;set;} = new();
    }
}
