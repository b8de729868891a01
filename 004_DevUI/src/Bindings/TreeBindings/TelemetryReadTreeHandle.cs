/*
 * Shows device telemetry parameters in a bound tree view, with name, ID, access, factory value,
 * user value and optional description columns. The constructor defines the columns once and gets
 * back a throttled update action. DisplayConfig, Display and ClearData all send telemetry through
 * that action. Each update rebuilds the parameter tree, swaps the value providers and pushes the
 * filtered selection to the binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DallaDex.Communication;
using DallaDex.Configuration;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Classes;
using NorleRo.Threading;

using DevUI.Formating;
using DevUI.UserControls.Parameters;
using DevUI.UserControls;


namespace DevUI.Bindings.TreeBindings
{
	using InvocationService.DisplayInterfaces;
    using static Classes.ContentProviderDelegateExtensions;
    using TextProvider = GUI_Elements.TextProvider<NorleRo.Interfaces.IHasID>;
	using GUI_Elements;
	using Classes;

    public class TelemetryReadTreeHandle: IConfigDisplay, IParameterFilter
    {
        ParameterList currentList = new(false);

        /// <summary>
        /// Read only while the constructor defines the columns, so whether the Description column
        /// exists is fixed at construction.
        /// </summary>
        bool ShowDescription { get; init; } = true;
		/// <summary>
		/// The column providers read this each time they produce text, so a change affects only
		/// text produced afterwards.
		/// </summary>
		public TreeFontStyling NodeFonts { get; set; } = TreeFonts.Some;
		LockingLookup<Parameter<ParameterValue>> parameterLookup = new();
		/// <summary>
		/// Stays a no-op until the constructor replaces it with the throttled update from
		/// defineTree.
		/// </summary>
		Action<DeviceTelemetry> _displayTelemetry = _ => { };
        public TelemetryReadTreeHandle(ITreeView treeBinding)
        {
            defineTree(treeBinding, out _displayTelemetry);
        }
        TreeViewBinding defineTree(ITreeView tree, out Action<DeviceTelemetry> update)
        {
            var parameterTree = new ParameterTree();
			// Looks up the parameterTree variable, which each update reassigns, so names come from
			// the latest tree. Nodes with a value get the default font and the others get the
			// parent-node font.
			TextProvider GetParameterName = id =>
			{
				FormatedString name = "";
				if(parameterTree.TryGetID(id.ID, out var p))
				{
					name = p.Name;
                    name.Formating = p.HasValue ? NodeFonts.DefaultFont : NodeFonts.ParentNodeFont; 
				}
				return name;
            };

			TextProvider _getUserValue = _ => "";
			// The columns keep these forwarding delegates, while each update replaces
			// _getUserValue and _getFactoryValue underneath them.
			TextProvider getUserValue = id => _getUserValue(id);
			TextProvider _getFactoryValue = _ => "";
			TextProvider getFractory = id => _getFactoryValue(id);
			TextProvider<Parameter<ParameterValue>> GetValue = v => new FormatedString($"{v.Value}", NodeFonts.ValueFont);
			TextProvider<Parameter<ParameterValue>> _GetDescription = v => new FormatedString(v.Description ?? "", NodeFonts.DefaultFont);
			TextProvider<Parameter<ParameterValue>> value_;
            // Adapts a per-parameter provider to an ID-based column by resolving the node's ID
            // through parameterLookup.
            Func<TextProvider<Parameter<ParameterValue>>, TextProvider> wrapByID = provider =>
                id => parameterLookup.Provide(provider)(id.ID);

            var def = new TreeViewDefinition();
			def.AddColumn("Parameter Name", GetParameterName);
			// Formats the parameter number as at least two upper-case hex digits: 10 gives [0x0A]
			// and 300 gives [0x12C].
			value_ = p => $"[0x{p.Definition.Parameter:X2}]";
			def.AddColumn("ID", 90, wrapByID(value_));
            // Built once from ParameterLookup.All. The text is R, plus /W when writable, plus *
            // for user parameters, so a writable user parameter shows R/W*. A duplicate ID would
            // make ToDictionary throw here.
            Dictionary<int, string> accessLookup = ParameterLookup.All.
                ToDictionary(p => p.ID, (Parameter p) => {
                    string baseStr = "R";
                    if(p.Access.Write)
                        baseStr += "/W";
                    if(p.Access.IsUserParam)
                        baseStr += "*";
                    return baseStr;
                });
            TextProvider RightGUIValue = id => accessLookup.Return(id.ID, () => "");
			def.AddColumn("Access", 90, RightGUIValue);

			def.AddColumn("Factory Config", 250, getFractory);
			def.AddColumn("User Config", 250, getUserValue);

			if(ShowDescription)
				def.AddColumn("Description", wrapByID(_GetDescription));

			var binding = tree.Bind(def, "readTree").Named("paramReadTree");

            ParameterTreeQuery query = new();
			bool filterSubscribed = false;
			Action<DeviceTelemetry> _update = tel => 
			{
				var factory = tel.FactoryParameter.Lookup.ToDictionary();
				var user = tel.UserParamter.Lookup.ToDictionary();
				_getUserValue = id => user.Return(id.ID, p => p.Value.Text, "");
				_getFactoryValue = id => factory.Return(id.ID, p => p.Value.Text, "");
				parameterLookup.UpdateSource(tel.FactoryParameter);

				// The tree is rebuilt before filteredPush runs, so the selection is applied to the
				// new factory parameters.
				parameterTree = query.BaseTree(tel.FactoryParameter); 
				Action filteredPush = () => {
					var filtered = parameterTree.ApplySelection(parameterFilter.Value);
					binding.PushParameterSelection(filtered.AsSelection());
				};
                // The first update adds the only subscription to parameterFilter; the push reads the
                // shared tree, so later updates are picked up by it.
                if(!filterSubscribed)
                {
                    filterSubscribed = true;
                    parameterFilter.Subscribe(_ => filteredPush());
                }
				filteredPush();
			};
			update = _update;
            // Replaces the direct action, so all telemetry goes through Timers.ThrottledCall with
            // a 50 ms window.
            update = Timers.ThrottledCall(TimeSpan.FromMilliseconds(50), _update);

			return binding;
		}

		/// <summary>
		/// Field initializers run before the constructor body, so this already exists when
		/// defineTree captures it. It starts as the all-parameters selection.
		/// </summary>
		Changeable<Selection> parameterFilter = new(ParameterLookup.Selections.All);
		public void DisplayConfig(DeviceTelemetry Telemetry)
		{
			_displayTelemetry(Telemetry);
		}
		public void Display(DRANOVEXDevice device, ITelemetryConfig Configuration)
		{
			DisplayConfig(Configuration.Telemetry);
		}

		public void ClearData()
		{
			// Clears the columns by sending empty telemetry through the same update path.
			DisplayConfig(DeviceTelemetry.Empty);
		}

        public void FilterParameter(Selection filterSelection)
        {
            // Before the first telemetry update nothing is subscribed, so the selection is only
            // stored and the first update's push applies it.
            parameterFilter.Value = filterSelection;
        }
    }
}
