/*
 * Builds a device search panel together with the view that drives it, chosen by
 * DeviceSearchFactoryOptions. A device type converts implicitly into options for the fixed-type
 * panel, while default options give the selectable combo panel. CreateControl returns the panel
 * and view in a ViewControl. Through out parameters it also hands back a DeviceSearchTask and a
 * DeviceScope, so the caller can reach the device access and the scope outside the view.
 */
namespace DevUI.UserControls.DeviceSearch
{
    /// <summary>
    /// options for the DeviceSearchPanelFactory
    /// </summary>
    public class DeviceSearchFactoryOptions
    {


        /// <summary>
        /// createOptions
        /// </summary>
        public static implicit operator DeviceSearchFactoryOptions(NorleRo.Types.DRANOVEXDeviceType type) => new DeviceSearchFactoryOptions(type);


        /// <summary>
        /// optional fixed type
        /// </summary>
        public NorleRo.Types.DRANOVEXDeviceType StaticType { get; init; } 

        /// <summary>
        /// title for device search
        /// </summary>
        public string Title { get; init; } = "Device Target";

        /// <summary>
        /// panel type
        /// </summary>
        public DeviceSearchPanelType Type { get; init; } = DeviceSearchPanelType.TypeSelectable;

        /// <summary>
        /// empty ctor
        /// </summary>
        public DeviceSearchFactoryOptions() { Type = DeviceSearchPanelType.TypeSelectable; }

        /// <summary>
        /// static ctor
        /// </summary>
        public DeviceSearchFactoryOptions(NorleRo.Types.DRANOVEXDeviceType type) { 
         
            // Setting StaticType also switches Type to StaticType, so new
            // DeviceSearchFactoryOptions(t), or t converted implicitly, always picks the static
            // panel; the empty constructor keeps TypeSelectable and leaves StaticType at its
            // default.
            this.StaticType = type;
            this.Type = DeviceSearchPanelType.StaticType;
        }
           
    

    }


    /// <summary>
    /// container for the DeviceSearch control and view
    /// </summary>
    public class ViewControl
    {

        /// <summary>
        /// user control for DeviceSearch
        /// </summary>
        public System.Windows.Forms.Control Panel { get; init; }

        /// <summary>
        /// view for DeviceSearch
        /// </summary>
        public DevUI.UserControls.BaseView View { get; init; }

    }


    /// <summary>
    /// DeviceSearchPanelFactory
    /// </summary>
    public static partial class DeviceSearchPanelFactory
    {

        /// <summary>
        /// Creates the control
        /// </summary>
        public static ViewControl CreateControl(DeviceSearchFactoryOptions options , out DallaDex.Communication.IDeviceAccessControl searchTasks, out DevUI.Dependencies.DeviceScope scope )
        {
            ViewControl viewControl = null;

            // Only StaticType picks the static panel; TypeSelectable and any other value fall to
            // the selectable combo panel. Both branches assign the out parameters, as the compiler
            // requires before returning.
            switch (options.Type)
            {
                case DeviceSearchPanelType.StaticType:
                    viewControl = createStatic(options, out searchTasks, out scope);
                    break;
                default:
                    viewControl = createSelectable(options, out searchTasks, out scope);
                    break;

            }

            return viewControl;

        }

        /// <summary>
        /// A search for the one device type of the options: the static panel shows the found
        /// target, and the search fills the scope handed back.
        /// </summary>
        private static ViewControl createStatic(DeviceSearchFactoryOptions options, out DallaDex.Communication.IDeviceAccessControl searchTasks, out DevUI.Dependencies.DeviceScope scope)
        {
            // Each call makes a fresh search task. The view reaches this same object through the
            // dependency, and it is returned as searchTasks, so using it from outside acts on this
            // panel's search.
            DallaDex.Communication.DeviceSearchTask deviceSearchTask = new DallaDex.Communication.DeviceSearchTask();

            DeviceSearchStaticPanel panel = new DeviceSearchStaticPanel();

            // The scope is created here and passed in through the dependency, so the scope
            // returned to the caller is the same instance the view is given.
            var dependency = new staticDependency(new DevUI.Dependencies.DeviceScope(), deviceSearchTask);
            // DeviceType is set by the object initializer, so it is assigned only after the view's
            // constructor has run.
            StaticDeviceSearchView view = new StaticDeviceSearchView(panel, dependency)
            {
                DeviceType = options.StaticType
            };

            searchTasks = deviceSearchTask;
            scope = dependency.Scope;

            return new ViewControl()
            {
                Panel = panel,
                View = view
            };
        }

        /// <summary>
        /// Satisfies StaticDeviceSearchView.dependency from the two objects. The explicit member
        /// exposes the concrete DeviceScope as the IDeviceScope that IScopeDependency asks for,
        /// because a property of the concrete type does not implement that interface member by
        /// itself.
        /// </summary>
        private record staticDependency(DevUI.Dependencies.DeviceScope Scope, DallaDex.Communication.DeviceSearchTask DeviceSearch) : StaticDeviceSearchView.dependency
        {
            DevUI.Dependencies.IDeviceScope DevUI.Dependencies.IScopeDependency.Scope => Scope;
        }

        private static ViewControl createSelectable(DeviceSearchFactoryOptions options, out DallaDex.Communication.IDeviceAccessControl searchTasks, out DevUI.Dependencies.DeviceScope scope)
        {

            DallaDex.Communication.DeviceSearchTask deviceSearchTask = new DallaDex.Communication.DeviceSearchTask();

            DeviceSearchComboPanel panel = 
                new DeviceSearchComboPanel();

            // The selectable view is offered the scopes from ScopeSettings.SelectableScopes and
            // owns its own scope.
            DeviceSearchView view = new DeviceSearchView(panel,
                new DeviceSearchView.Dependency()
                {
                    Available = DallaDex.Settings.ScopeSettings.SelectableScopes,
                });

            searchTasks = deviceSearchTask;
            // Read after the view is built, so the caller gets the instance the view holds.
            scope = view.Scope;

            return new ViewControl()
            {
                Panel = panel,
                View = view
            };
        }



    }
}
