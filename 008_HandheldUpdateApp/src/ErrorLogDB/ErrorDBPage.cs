/*
 * Blazor page for the event log. The page body is an AppLayout, and displayEvent renders a single
 * event with its time, kind, error details and context type. The nested launcher module registers
 * the query service as a singleton, and when a device is set it fills SearchQuery with that
 * device's ID.
 */
using FrontEnd.Razor.WinForms;
using Fronend.Modules;
using HandheldUpdateApp.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using static HandheldUpdateApp.ErrorLogDB.LoggerDatabase;

namespace HandheldUpdateApp.ErrorLogDB;

public class ErrorDBPage : FrontEnd.Razor.Base.ComponentView
{
	[Inject]
	public DBAppHandles.IQuery db { get; set; } = null!;


	public string SearchQuery = "";

	public ErrorDBPage() : base("")
	{

	}


	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The sequence numbers in these builder calls are fixed per source position so the
		// renderer can diff render trees; they must stay constant and unique within a method.
		builder.OpenComponent<FrontEnd.Razor.Components.AppLayout>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
		{
			content.AddMarkupContent(2, "<h1></h1>");
		}));
		builder.CloseComponent();
	}


	class launcher : AppModule<ErrorDBPage>
	{
		public DBAppHandles.IQuery db { get; set; } = null!;
		public TerminalDevice Device { get; set; }
		public override void OnServiceInitialized(IServiceCollection services)
		{
			services.AddSingleton(db);
		}

		public override void OnModuleInitialized(ErrorDBPage component)
		{
			// Without a device the query stays empty; NotifyChanged makes the page render again
			// with the new value.
			if (Device != null)
			{
				component.SearchQuery = $"{Device.DeviceID}";
				component.NotifyChanged();
			}
		}
	}



	/// <summary>
	/// Pairs a stored event with its context and with the text shown as its error kind.
	/// </summary>
	class node
	{
		public Event Event;
		public Context Context;

		public string ErrorKind;
	}

	private string descriptor(EventKind kind)
	{
		// UpdateError gets an empty label; every other kind shows its enum name, for example
		// BackupCompleted.
		return kind switch
		{
			EventKind.UpdateError => "",
			_ => $"{kind}",
		};
	}

	private RenderFragment displayEvent(node node)
	{
		return builder =>
		{
			var evt = node.Event;
			var ctx = node.Context;
			var isError = ctx.Error is not null;

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "node");

			builder.OpenElement(5, "header");
			builder.OpenElement(6, "span");
			builder.AddAttribute(7, "class", "time");
			// hh is the 12-hour clock with no AM/PM marker, so a time of 14:05:09 prints as
			// 02:05:09.
			builder.AddContent(8, evt.TimeStamp.ToString("dd.MM.yy - hh:mm:ss"));
			builder.CloseElement();
			builder.AddMarkupContent(9, " ");
			builder.OpenElement(10, "span");
			builder.AddAttribute(11, "class");
			builder.AddContent(12, descriptor(evt.Kind));
			builder.CloseElement();
			if (isError)
			{
				builder.OpenElement(13, "span");
				builder.AddAttribute(14, "class", "error");
				builder.AddContent(15, node.ErrorKind);
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.AddMarkupContent(16, " ");

			builder.OpenElement(17, "content");
			if (isError)
			{
				builder.OpenElement(18, "div");
				builder.AddAttribute(19, "class", "error");
				builder.OpenElement(20, "header");
				builder.AddMarkupContent(21, "<span>Reason</span> ");
				builder.OpenElement(22, "strong");
				builder.AddContent(23, ctx.Error!.Error);
				builder.CloseElement();
				builder.CloseElement();
				if (ctx.Error.Details is not null)
				{
					builder.OpenElement(24, "p");
					builder.AddContent(25, ctx.Error.Details);
					builder.CloseElement();
				}
				builder.CloseElement();
			}

			builder.OpenElement(26, "aside");
			// Only BackupContext and UpdateContext get a label; any other context leaves the aside
			// empty.
			if (ctx is BackupContext)
			{
				builder.AddMarkupContent(27, "<span>BACKUP CONTEXT</span>");
			}
			else if (ctx is UpdateContext)
			{
				builder.AddMarkupContent(28, "<span>UPDATE CONTEXT</span>");
			}
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		};
	}


}
