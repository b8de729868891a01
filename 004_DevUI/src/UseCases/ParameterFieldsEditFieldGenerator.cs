using Aga.Controls.Tree;
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.WinForms;
using System;
using System.Linq;
using System.Reactive.Subjects;
using LanmeDex.DataTypes;
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Formatters;
using NorleRo.Reactive;

namespace DevUI.UseCases
{
	public partial class ParameterFieldsEditFieldGenerator
	{
		/// <summary>
		/// If adding a combobo and first item should be null
		/// </summary>
		public bool CheckboxAddNullField { get; init; } = true;

		/// <summary>
		/// Parameters that pass IsEnum get a combobox; every other parameter gets a text box.
		/// </summary>
		public Parameter<ParameterEditField> GetField(SingleParameterContainerView view)
		{
			var param = view.Parameter;
			ParameterValueDefinition def = param.ValueDefinition;

			// Combobox for enum values
			if(param.IsEnum(out var enumVal))
			{
				return addCombobox(view, enumVal);
			}
			return addTextbox(view);
		}

		private Parameter<ParameterEditField> addCombobox(SingleParameterContainerView view, NorleRo.EnumHelpers.EnumList enumVal)
		{
			var combobox = view.AddCombobox();
			var items = enumVal.SelectNames().ToList();
			if(CheckboxAddNullField)
			{
				// The blank entry is what the user picks to request a clear; the serverData
				// handler below turns "" into InputAction.Clear, so without it the combobox offers
				// no way to clear.
				items.Insert(0, ""); // Add empty string at first position
			}
			Predicate<string> check = item => items.Contains(item);
			var bind = combobox.Bind(out var serverData, items.Select(i => ((FormatedString)i, i)).ToArray());

			// Internal Action transmitters
			var control = new Subject<InputAction>();

			var ep = new ParameterEditField()
			{
				Input = serverData,
				Control = control
			};

			// Both subscriptions are tied to ep, so disposing ep also ends them.
			CleanUpExtensions.DisposeWith(Disposables.Collect(
				// Application Combobox action -> Control event
				serverData.Subscribe(value =>
				{
					if (value == "")
					{
						control.OnNext(InputAction.Clear);
					}
				}),
				// VAS -> Control event
				view.Disposing.Subscribe(() =>
				{
					// Abort is sent before ep is disposed so listeners on Control still receive it
					// when the view closes.
					control.OnNext(InputAction.Abort);
					ep.Dispose();
				})
			), ep);
			return view.Parameter.AddValue(ep);
		}

		private Parameter<ParameterEditField> addTextbox(SingleParameterContainerView view)
		{
			var textbox = view.AddTextbox();

			// Internal Action transmitters
			var control = new Subject<InputAction>();

			var ep = new ParameterEditField()
			{
				Control = control
			};

			// All subscriptions are tied to ep, so disposing ep also ends them.
			CleanUpExtensions.DisposeWith(Disposables.Collect(
				// Application text input -> edit field input
				textbox.Input.Subscribe(text => ep.Input.Value = text),
				// Application textbox action -> Control event
				textbox.ControlInput.Subscribe(control.OnNext),
				// VAS -> Control event
				view.Disposing.Subscribe(() =>
				{
					control.OnNext(InputAction.Abort);
					ep.Dispose();
				})
			), ep);
			return view.Parameter.AddValue(ep);
		}
	}
}
