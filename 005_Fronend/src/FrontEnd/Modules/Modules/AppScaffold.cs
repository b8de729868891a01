/*
 * Builds a live description of the running app: its registered services, its module tree with
 * bound states, and its Razor components as they are created. AppScaffoldModule fills an
 * AppScaffold in two steps: OnServiceInitialized keeps the service collection, then
 * OnServiceInvoked lists services, builds module nodes and subscribes to component creation. Each
 * node gets an ID from a shared generator and is registered with AppScaffoldComponentLinker beside
 * its live object. The linker then reflects over that object to fill the node's Properties.
 * Binding and component changes reach subscribers through the Changed stream, and the component
 * list is republished whenever a component appears or is disposed.
 */
namespace FrontEnd.Modules.Modules
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Linq;
	using System.Text.Json.Nodes;

	using Fronend.Modules;
	using Fronend.Modules.Classes;

	using FrontEnd.Razor.Base;

	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Web;
	using Microsoft.Extensions.DependencyInjection;

	using IxdaVel;


	using NorleRo.CleanUp;
	using NorleRo.Extensions;
	using NorleRo.Formatters;
	using NorleRo.Interfaces;
	using NorleRo.Linq;
	using NorleRo.MetaProgramming.Reflection;
	using NorleRo.Parsers;
	using NorleRo.Reactive;
	using NorleRo.Reflexion;

	using static FrontEnd.Modules.Modules.AppScaffold;

	/// <summary>
	/// Model of the running app. Changed emits the ID and name of the state or UI component whose
	/// binding changed.
	/// </summary>
	public class AppScaffold
	{
		public required IObservable<ChangedEvent> Changed;
		public required FrontEnd Frontend;
		public List<Module> Modules = [];
		public List<Service> Services = [];
		public List<State> States = [];

		public class State : WeakEntry
		{
			/// <summary>
			/// ID of the Module whose property produced this state.
			/// </summary>
			public required int Owner;
		}

		public class Property : TypeInfoObject
		{
			/// <summary>
			/// Flags read from Razor attributes on the live property. All stay false when no
			/// property of that name is found.
			/// </summary>
			public class Attribute
			{
				public bool EditorRequired;
				public bool Parameter;
				public bool Injected;
			}

			public Attribute Attributes = new Attribute( );
		}

		public class Component : WeakEntry
		{
			public List<Property> Properties = [];
		}
		public class Module : Component
		{
			public List<Module> SubModules = [];
		}

		public class Service : WeakEntry
		{
			public class Member : Named
			{
				public required string Value;
				public required MemberType Type;
			}

			public enum MemberType
			{
				Function,
				Property,
				Field
			}

			/// <summary>
			/// Type name of the registered instance, while Name holds the service type's name.
			/// </summary>
			public required string ImplementationType;
			public List<Member> Exposes = [];
		}


		public class ChangedEvent : WeakEntry
		{
		}

		public class FrontEnd
		{
			public string SolutionPath;
			/// <summary>
			/// Replaced as a whole from the UI cache each time a component is added or disposed.
			/// </summary>
			public required IObservableList<UIComponent> Components;
			/// <summary>
			/// Set only when the root container is a MainModule.
			/// </summary>
			public string MainComponent = "";
		}

		public class UIComponent : Component
		{

		}
	}

	/// <summary>
	/// Keeps two ID-keyed maps: live objects and the scaffold nodes already linked. An instance
	/// must be registered before its node is linked, or property analysis is skipped for it.
	/// </summary>
	public class AppScaffoldComponentLinker( )
	{
		private Dictionary<int, object> instanceDictionary = [];
		private Dictionary<int, AppScaffold.Component> componentDictionary = [];

		public void Register( IHasID id, object instance )
		{
			// Dictionary.Add throws when an ID is registered twice, so every node needs a fresh
			// ID.
			this.instanceDictionary.Add( id.ID, instance );
		}

		/// <summary>
		/// Member names of AppModule, ComponentView and ComponentBinding, used to hide base
		/// members. If analysis of a type fails, its list stays empty and nothing is hidden for it.
		/// </summary>
		class filter
		{
			public readonly string[] ModuleFilter = [ ];
			public readonly string[] ComponentFilter = [ ];
			public readonly string[] BindingFilter = [ ];

			public filter( )
			{
				if( TypeInfoObject.TryAnalyze( typeof( Fronend.Modules.AppModule ), out var info ) )
				{
					this.ModuleFilter = info
						.Members.Select( m => m.Name ).ToArray( );
				}
				if( TypeInfoObject.TryAnalyze( typeof( ComponentView ), out var info2 ) )
				{
					this.ComponentFilter = info2
						.Members.Select( m => m.Name ).ToArray( );
				}
				if( TypeInfoObject.TryAnalyze( typeof( ComponentBinding ), out var info3 ) )
				{
					this.BindingFilter = info3
						.Members.Select( m => m.Name ).ToArray( );
				}
			}
		}
		filter Filter = new();
		/// <summary>
		/// Drops members whose name matches an ignore entry, passes the rest through
		/// FilterRecursively with a test for names ending in _BackingField, and discards any that
		/// come back null.
		/// </summary>
		private IEnumerable<TypeInfoObject> filterItems( IEnumerable<TypeInfoObject> items, string[] ignore )
		{
			return items
				.Where( i => !ignore.MatchesAny( i.Name, true, StringComparison.CurrentCultureIgnoreCase ) )
				.Select( obj => obj.FilterRecursively( o => o.Name.EndsWith( "_BackingField" ) ) )
				.Where( o => o is not null )
				.Select( o => o );
		}

		private List<Property> AsProperty( IEnumerable<TypeInfoObject> items, Func<TypeInfoObject, Property.Attribute> attributes )
		{
			return items.Select( p => new Property( )
			{
				Type = p.Type,
				Name = p.Name,
				Info = p.Info,
				Index = p.Index,
				Attributes = attributes( p ),
				Members = p.Members
			} ).ToList( );
		}


		/// <summary>
		/// Fills Properties depth-first. A module is stored in componentDictionary after its
		/// submodules, whether or not an instance was registered for it.
		/// </summary>
		public void LinkStaticModules( AppScaffold scaffold )
		{
			var servicelookups = scaffold.Services.ToDictionary( s => s.Name, s => s.ID );

			void linkRecursivly( Module module )
			{
				if( instanceDictionary.TryGetValue( module.ID, out var instance ) && TypeInfoObject.TryAnalyze( instance.GetType( ), out var info ) )
				{
					// Only InjectAttribute is read here, so module properties never get
					// EditorRequired or Parameter set.
					var injected = instance.GetType( ).GetProperties( BindingFlagsSlim.Instance )
						.Where( p => p.TryGetAttribute<InjectAttribute>( out var _ ) )
						.Select( p => p.Name )
						.ToArray( );

					module.Properties = AsProperty(
						filterItems( info.Members, Filter.ModuleFilter ),
						( p ) => new Property.Attribute( ) { Injected = injected.MatchesAny( p.Name, true, StringComparison.CurrentCultureIgnoreCase ), } );
				}

				foreach( var subModule in module.SubModules )
					linkRecursivly( subModule );

				componentDictionary.AddOrUpdate( module.ID, module );
			}

			foreach( var module in scaffold.Modules )
				linkRecursivly( module );
		}

		/// <summary>
		/// Reads EditorRequired, Parameter and Inject from the live component's properties and
		/// attaches them by name to the analyzed members.
		/// </summary>
		public void LinkComponent( AppScaffold source, UIComponent component )
		{
			var servicelookups = source.Services.ToDictionary( s => s.Name, s => s.ID );

			if( instanceDictionary.TryGetValue( component.ID, out var instance ) && TypeInfoObject.TryAnalyze( instance.GetType( ), out var info ) )
			{
				var Attribute = instance.GetType( )
					.GetProperties( BindingFlagsSlim.Instance )
					.Select( p => ( p.Name, new Property.Attribute( )
						{
							EditorRequired = p.TryGetAttribute<EditorRequiredAttribute>( out _ ),
							Parameter = p.TryGetAttribute<ParameterAttribute>( out _ ),
							Injected = p.TryGetAttribute<InjectAttribute>( out _ ),
						} ) )
					.ToDictionary( p => p.Name, p => p.Item2 );

				component.Properties = AsProperty(
					filterItems( info.Members, Filter.ModuleFilter ),
					( p ) => ( Attribute.TryGetValue( p.Name, out var attrib ) ? attrib : new Property.Attribute( ) )
				);
			}

			componentDictionary.AddOrUpdate( component.ID, component );
		}
	}

	/// <summary>
	/// The same subject and list are handed to Value at construction, so Value's subscribers see
	/// every later push.
	/// </summary>
	public class AppScaffoldModule : AppModule, IAppStream.Observer, IHasValue<AppScaffold>
	{
		private readonly AppModule.Composite root;
		private IServiceCollection? rootServices;
		public AppScaffold Value { get; }

		private AppScaffoldComponentLinker linker = new();

		private System.Reactive.Subjects.Subject<ChangedEvent> changes = new( );
		private NorleRo.Reactive.ObservableList<UIComponent> components = new( );

			/// <summary>
			/// Keeps services registered as instances whose type name does not start with
			/// Microsoft. A null full name also excludes the service, because null is false
			/// evaluates to false.
			/// </summary>
			Predicate<ServiceDescriptor> isRelevantService = ( ServiceDescriptor service ) =>
				service.ServiceType?.FullName?.StartsWith( "Microsoft" ) is false && service.ImplementationInstance != null;

		public AppScaffoldModule( AppModule.Composite container, [System.Runtime.CompilerServices.CallerFilePath] string path = "" )
		{
			root = container;
			Value = new AppScaffold( )
			{
				Changed = changes,
				Frontend = new FrontEnd( )
				{
					Components = components,
				},
			};

			// CallerFilePath supplies the calling source file's path, which is stored only if that
			// file exists where the app runs.
			if( System.IO.File.Exists( path ) )
				Value.Frontend.SolutionPath = path;
		}

		public override void OnServiceInitialized( IServiceCollection services )
		{
			rootServices = services;
			services.AddSingleton<IAppStream.Observer>( this );
		}

		/// <summary>
		/// Must follow OnServiceInitialized, or rootServices is null and no services are listed.
		/// Services and modules are registered before LinkStaticModules, which needs their
		/// instances.
		/// </summary>
		public override void OnServiceInvoked( IServiceProvider services )
		{
			if( root is MainModule mm )
			{
				Value.Frontend.MainComponent = mm.MainComponent;
			}

			if( rootServices is not null )
			{
				foreach( var service in rootServices.WherePredicate( isRelevantService ) )
				{
					var node = new Service( )
					{
						ID = idGen.Next,
						Name = service.ServiceType!.Name,
						ImplementationType = service.ImplementationInstance!.GetType( ).Name,
						Exposes = getServiceProps( service.ServiceType! )
					};

					// Links the node to the instance that the provider resolves for the same
					// service type.
					linker.Register( node, services.GetService( service.ServiceType! )! );
					Value.Services.Add( node );
				}
			}

			Value.Modules = root.Select( createModule ).ToList( );


			// Components created from now on are described by onComponentCreated.
			AliveCallbacks.Stream
				.Subscribe( onComponentCreated )

				.DisposeWith( this );

			linker.LinkStaticModules( this.Value );
		}

		/// <summary>
		/// Builds the node tree recursively. A parent takes the next ID before any of its
		/// submodules do.
		/// </summary>
		private Module createModule( IAppModule module )
		{
			var result = new Module( )
			{
				Name = module.GetType( ).Name,
				ID = idGen.Next
			};

			if( module is Composite composite )
			{
				result.SubModules = composite.Select( createModule ).ToList( );
			}

			var props = module.GetType( ).GetProperties( BindingFlagsSlim.Public );
			foreach( var prop in props )
			{
				// Only writable ComponentBinding properties holding a non-null value become
				// States, each owned by this module's ID.
				if( prop.CanWrite && prop.PropertyType.Is<ComponentBinding>( ) && ( prop.GetValue( module ) is ComponentBinding valueBindingComponent ) )
				{
					var state = new State( )
					{
						Owner = result.ID,
						ID = idGen.Next,
						Name = prop.Name
					};

					this.Value.States.Add( state );

					_ = valueBindingComponent.Changed.Subscribe( ( ) =>
					{
						// The event carries the state's ID, not the module's.
						changes.OnNext( new ChangedEvent( ) { ID = state.ID, Name = prop.Name } );
					}, "OnServiceInvoked" );
				}
			}

			linker.Register( result, module );

			return result;
		}

		/// <summary>
		/// For interfaces, takes every public method that is not special-name (accessors,
		/// operators). For classes, takes only non-virtual methods declared on the type itself.
		/// </summary>
		private List<Service.Member> getServiceProps( Type serviceType )
		{
			var result = new List<Service.Member>( );
			var isInterface = serviceType.IsInterface;
			foreach( var method in serviceType.GetMethods( BindingFlagsSlim.Public ) )
				if( method.IsSpecialName is false && ( isInterface || ( method.IsVirtual is false && method.DeclaringType == serviceType ) ) )
					result.Add( new Service.Member( ) { Name = method.Name, Value = $"{method}", Type = Service.MemberType.Function } );

			foreach( var prop in serviceType.GetProperties( BindingFlagsSlim.Public ) )
			{
				if( isInterface || prop.DeclaringType == serviceType )
				{
					// Value ends in { get; set; } for a writable property and { get; } otherwise.
					var setter = "{ get; ";
					setter += prop.CanWrite ? "set; }" : "}";

					result.Add( new Service.Member( )
					{
						Type = Service.MemberType.Property,
						Name = prop.Name,
						Value = $"{prop.PropertyType.FriendlyName( )} {prop.Name} {setter}"
					} );
				}
			}

			// Fields are listed only for classes, and only those declared on the type.
			if( isInterface is false )
			{
				foreach( var field in serviceType.GetFields( BindingFlagsSlim.Public ) )
					if( field.DeclaringType == serviceType )
						result.Add( new Service.Member( )
						{
							Type = Service.MemberType.Field,
							Name = field.Name,
							Value = field.FieldType.FriendlyName( ) + " " + field.Name
						} );
			}

			return result;
		}

		/// <summary>
		/// Ties a UIComponent to the subscriptions made for it, so disposing the item ends them.
		/// HashKey keys uiCache.
		/// </summary>
		class ComponentCacheItem( IRazorComponent component ) : WeakEntry, ICleanUp
		{
			public int HashKey = component.GetHashCode( );
			public required UIComponent Item;
			private DisposableObject cleanup = new ();

			public void AddDisposable( IDisposable disposable )
			{
				cleanup.AddDisposable( disposable );
			}

			public void Dispose( )
			{
				cleanup.Dispose( );
			}
		}

		/// <summary>
		/// Static, so IDs and cached components are shared by every AppScaffoldModule instance.
		/// </summary>
		private static IDGenerator idGen = new ();
		private static Dictionary<int, ComponentCacheItem> uiCache = [];


		private void PushCache( )
		{
			components.UpdateSource( uiCache.Values.Select( v => v.Item ) );
		}
		private void PushCache( ComponentCacheItem item )
		{
			// Two components with equal hash codes share a key, so the later one replaces the
			// earlier.
			uiCache.AddOrUpdate( item.HashKey, item );
			PushCache( );
		}

		/// <summary>
		/// Only ComponentView instances are tracked, but every component still reaches
		/// base.OnComponentInitialized.
		/// </summary>
		private void onComponentCreated( IRazorComponent component )
		{
			var hash = component.GetHashCode( );
			if( component is ComponentView cView )
			{
				var ui = new UIComponent( )
				{
					Name = component.GetType( ).Name,
					ID = idGen.Next
				};

				var uiItem = new ComponentCacheItem( component )
				{
					Item = ui,
					ID = ui.ID,
				};

				// Each subscription forwards a change as a ChangedEvent with the UI component's ID
				// and is attached to uiItem for disposal.
				Func<NorleRo.Reactive.ICanChange, IDisposable> observeChanges =
					( NorleRo.Reactive.ICanChange changeable ) =>
						changeable.Changed
							.Subscribe( ( ) =>
							{
								this.changes.OnNext( new ChangedEvent( )
								{
									ID = ui.ID,
									Name = ui.Name
								} );
							}, "onComponentCreated" )
							.DisposeWith( uiItem );

				if( component is NorleRo.Reactive.ICanChange cc )
					_ = observeChanges( cc );

				foreach( var prop in component.GetType( ).GetProperties( BindingFlagsSlim.Public ) )
				{
					if( prop.CanWrite && prop.PropertyType.Is<ComponentBinding>( ) && ( prop.GetValue( component ) is ComponentBinding valueBindingComponent ) )
					{
						_ = observeChanges( valueBindingComponent );
					}
				}

				// Registering first lets LinkComponent find the instance to reflect over.
				this.linker.Register( ui, component );
				this.linker.LinkComponent( this.Value, ui );
				PushCache( uiItem );
				// On disposal the cached item releases its subscriptions and the list is
				// republished without it. The lookup uses the hash captured at creation.
				cView.AddDisposable( ( ) =>
				{
					if( uiCache.TryGetValue( hash, out var saved ) )
					{
						saved.Dispose( );
						uiCache.Remove( hash );
						PushCache( );
					}
				} );
			}

			base.OnComponentInitialized( component );
		}
	}
}
