/*
 * A debug module composite whose IsEnabled always reads false and ignores writes. When services
 * are invoked, it appends the Simulation and Watchers modules to its items before calling the base
 * class; both lists are empty unless a subclass overrides them. When the form starts, it can open
 * a dev tools window once the hook completes. When a TerminalUpdater component initializes, it can
 * register a Debugger callback that hands the updater's state to each IDebugModule child, and then
 * it runs a Debugger window.
 */
using static FrontEnd.Razor.WinForms.WebApp;
namespace HandheldUpdateApp.Modules;

using LanmeDex;

using IxdaVel;

using NorleRo.Frontend;
using NorleRo.Reactive;

using Fronend.Modules;
using Fronend.Modules.Classes;
using HandheldUpdateApp.UI;
using HandheldUpdateApp.UI.Components;

using DallaDex.Processing;

using FrontEnd.Razor.Base;

using Microsoft.Extensions.DependencyInjection;


using System.Linq.Expressions;
using System.Windows.Forms;
using NorleRo.Interfaces;
using NorleRo.Extensions;
using NorleRo.Types;


internal class DebugModules : AppModule.Composite
{
	public override bool IsEnabled { get => false; set { } }
	public bool LaunchDevWindow { get; set; } = true;
	public bool LaunchSimulationWindow { get; set; } = true;

	protected virtual IAppModule[] Simulation { get; } = [];
	protected virtual IAppModule[] Watchers { get; } = [];
	
	public override void OnServiceInvoked( IServiceProvider services )
	{
		this.items = [ ..this.items, ..Simulation, ..Watchers ];

		base.OnServiceInvoked(services);
	}
	IServiceCollection? services;
	public override void OnServiceInitialized(IServiceCollection services)
	{
		this.services = services;
		base.OnServiceInitialized(services);
	}
	public override void OnFormStarted(IWebForm form)
	{
		base.OnFormStarted( form );

		if ( LaunchDevWindow ) {
			form.DevToolsHook.OnCompleted( () => form.DevToolsHook.OpenDevToolWindow() );
		}

	}
	public override void OnComponentInitialized(IRazorComponent component)
	{
		base.OnComponentInitialized(component);
		if( component is not TerminalUpdater updater )
			return;

		if( LaunchSimulationWindow ) {

			// Every item is visited here, including the Simulation and Watchers modules appended
			// in OnServiceInvoked.
			AliveCallbacks.Query<Debugger>(debugger => { 
				foreach( var each in items ) {
					if( each is not IDebugModule module )
						continue;

					module.OnDebuggerStarted(updater.State, debugger);
				}
			});
			new Window<Debugger>( ).Run( null );
		}
	}
}
