/*
 * Generic form base that builds its content panel, optionally topped by a processing bar, and
 * wires keyboard handling and a configured dependency once the hosting form exists. A subclass
 * calls the configuration methods (launcher, predefined panel, processing bar, hotkeys, drag and
 * drop) before BuildPanel, which defers onFormCreated until the form is created. onFormCreated
 * runs the launcher, binds Escape to stop tracked device tasks, forwards key presses to the shared
 * HotKeyCollection and applies the dependency's launchers, middleware and scope. The same file
 * holds the hotkey types, key predicates, and KeyModifiers, which tracks held Alt, Ctrl and Shift
 * from KeyDown and KeyUp.
 */
using IScopeDependency = DevUI.Dependencies.IScopeDependency;
using IDependency = DevUI.ComponentMarkers.IDependency;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevUI.Controls;
using DevUI.Dependencies;
using DevUI.Extensions;
using DevUI.GUI_Elements.LayoutPanels;
using DevUI.UserControls;
using DevUI.UserControls.ApplyMagnet;
using DallaDex.Communication;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Linq;
using DevUI.Logging;
using NorleRo.Reactive;

namespace DevUI.Forms
{
    /// <summary>
    /// TPanel is created through its parameterless constructor when no panel was predefined, and
    /// the panel is later cast to TPanelInterface, so it must implement that interface or the cast
    /// throws when the form is created.
    /// </summary>
    public abstract class FormBase<TPanel, TPanelInterface> : UserControls.FormBase where TPanel : Control
    {
        private Action<TPanelInterface> _onLaunch = _ => { };

        protected virtual System.Windows.Forms.FormBorderStyle BorderStyle => FormBorderStyle.SizableToolWindow;

        /// <summary>
        /// Receives the dependency's launchers and is the target of Escape's KillRunningTasks; the
        /// processing bar view gets it as DeviceAccess.
        /// </summary>
        protected DeviceAccessTracker accessTracker = new DeviceAccessTracker();
        private Optional<Control> processingBar = new Optional<Control>();

        protected HotKeyCollection _hotkeyListener = new HotKeyCollection();
        private Optional<Control> preconstructed = new Optional<Control>();

        protected IDeviceAccessControl DeviceAccess => accessTracker;

        /// <summary>
        /// Only takes effect if called before BuildPanel, since generatePanel checks processingBar
        /// at build time.
        /// </summary>
        protected void AddProccessingBar()
        {
            var panel = new ProcessingPanel(false);
            new ProcessingPanelView(panel, DeviceAccess).DisposeWith(this);
            processingBar.Value = panel;
        }

        /// <summary>
        /// Stores the dependency in Binding so onFormCreated can read it back for launchers,
        /// middleware and scope, and closes over it so the launcher receives both panel and
        /// dependency; the last ConfigLauncher call wins.
        /// </summary>
        protected void ConfigLauncher<TDependency>(TDependency dependency,
            Action<TPanelInterface, TDependency> onLaunch) where TDependency : IDependency
        {
            Binding.Dependency.Value = dependency;
            _onLaunch = panel => onLaunch(panel, dependency);
        }

        protected void ConfigLauncher(Action<TPanelInterface> onLaunch)
        {
            _onLaunch = onLaunch;
        }

        internal void KeyPress(Keys keys)
        {
            if (_hotkeyListener.Any)
            {
                _hotkeyListener.NotifyPressed(keys);
            }
        }

        protected void SetHotKeys(HotKey keys)
        {
            _hotkeyListener.Add(keys);
        }

        protected void PredefinePanel(Control panel)
        {
            preconstructed.Value = panel;
        }

        /// <summary>
        /// Builds the predefined panel, else a new TPanel; the launcher runs once the hosting form
        /// exists, so Info reaches that form.
        /// </summary>
        public override Control BuildPanel()
        {
            Control panel = preconstructed.HasValue ? preconstructed.Value : Activator.CreateInstance<TPanel>();
            FormCreated.WaitOne(() => onFormCreated((TPanelInterface)(object)panel));

            var constructed = generatePanel(panel);
            constructed.Panel.MinimumSize = constructed.MinimumSize;
            return constructed.Panel;
        }

        private ConstructedPanel generatePanel(Control panel)
        {
            // Without a processing bar the bare panel is returned, converted implicitly to
            // ConstructedPanel.
            if (!processingBar.HasValue)
            {
                return panel;
            }

            // The bar row sizes to its content and the panel row takes the remaining percentage of
            // the height.
            var tableBuilder = new DynamicTableBuilder();
            tableBuilder.AddAutosize(processingBar.Value);
            tableBuilder.AddPercent(panel);

            var table = tableBuilder.Build();

            if (panel.MinimumSize.IsEmpty)
            {
                return table;
            }

            // Adds the bar's height plus a 10 pixel margin to the panel's minimum height; e.g. a
            // 400x300 panel minimum under a 20 pixel bar gives 400x330.
            var height = panel.MinimumSize.Height + processingBar.Value.Height + 10;
            var width = panel.MinimumSize.Width;

            return new ConstructedPanel(table)
            {
                MinimumSize = new(width, height)
            };
        }

        protected void EnableDragAndDrop(DragAndDropDelegate paths)
        {
            Binding.DragAndDrop.Value = paths;
        }

        private void onFormCreated(TPanelInterface panel)
        {
            _onLaunch(panel);

            // Escape is bound on every form: it stops the tasks tracked by accessTracker,
            // independent of the subclass hotkeys.
            var hotkey = new HotKey
            {
                Listen = key => key == Keys.Escape,
                Callback = _ => accessTracker.KillRunningTasks()
            };

            Info.KeysPressed.Subscribe(hotkey).DisposeWith(this);

            if (_hotkeyListener.Any)
            {
                Info.KeysPressed.Subscribe(_hotkeyListener.NotifyPressed).DisposeWith(this);
            }

            // Without a configured dependency the launcher, Escape binding and hotkeys set up
            // above stay active, but no launchers, middleware or scope are applied.
            if (Binding.Dependency.HasNoValue(out var dependency))
            {
                return;
            }


            var layLaunchers = true;


            if (layLaunchers)
            {
                // The dependency's launchers join accessTracker, the same tracker Escape cancels
                // through and the processing bar view receives.
                accessTracker.AddRange(dependency.ScrapDefinedLaunchers());
            }

            // The two checks are independent: a dependency that is both gets its middleware
            // configured first, then its scope set.
            if (dependency is IMiddleware middleware)
            {
                middleware.ConfigureMiddleware(this);
            }
            if (dependency is IScopeDependency scopeDependency)
            {
                scopeDependency.Scope.Set(this, scopeDependency.Scope.Value);
            }
        }

        protected override TComponent AddComponent<TComponent>(TComponent component)
        {
            // Component hotkeys join the shared listener. See the Any check in
            // onFormCreated for when they are delivered.
            if (component is IHasHotKeys hasKey)
            {
                _hotkeyListener.Add(hasKey.HotKeys);
            }

            if (component is BaseView userControl)
            {
                userControl._setParent(Info);
            }

            return base.AddComponent(component);
        }
    }

    public class HotKey
    {
        /// <summary>
        /// A default HotKey never fires: its predicate matches nothing and its callback does
        /// nothing.
        /// </summary>
        public Predicate<Keys> Listen { get; init; } = _ => false;
        public Action<Keys> Callback { get; init; } = _ => { };

        public HotKey() { }

        /// <summary>
        /// Wraps a callback that takes no key, so the pressed key is ignored when it runs.
        /// </summary>
        public HotKey(Predicate<Keys> Listen, Action callback)
        {
            this.Listen = Listen;
            Callback = _ => callback();
        }
    }

    public static class KeyPress
    {
        public static Predicate<Keys> StrgEnter => k => k == (Keys.Control | Keys.Enter);

        public static Predicate<Keys> Symbol(char c)
        {
            return k => k.Is(c);
        }

        public static Predicate<Keys> Symbols(params char[] symbols)
        {
            var predicates = symbols.Select(Symbol);

            return k => predicates.Any(pred => pred(k));
        }

        /// <summary>
        /// Compares the enum's name with the character, ignoring case: Keys.A matches 'a', but
        /// Control|A renders as "A, Control" and matches no single character.
        /// </summary>
        public static bool Is(this Keys self, char c)
        {
            return string.Equals(self.ToString(), $"{c}", StringComparison.OrdinalIgnoreCase);
        }
    }

    public class HotKeyCollection
    {
        private readonly List<HotKey> hotkeys = new();

        public bool Any => hotkeys.Any();

        public HotKeyCollection() { }

        public HotKeyCollection(IEnumerable<HotKey> hotkeys)
        {
            this.hotkeys.AddRange(hotkeys);
        }

        public void Add(HotKey key)
        {
            hotkeys.Add(key);
        }


        public void NotifyPressed(Keys keys)
        {
            // Every hotkey whose predicate accepts the key runs, in the order added, so several
            // may fire for one press.
            hotkeys.Where(hk => hk.Listen(keys)).ForEach(hk => hk.Callback(keys));
        }
    }

    public class FormKeyPresses : SubjectDecorator<Keys>, IDisposable
    {
        private DisposableObject cleanup = new DisposableObject();

        public FormKeyPresses(Control control)
        {
            KeyEventHandler keyDown = (ss, ee) =>
            {
                OnNext(ee.KeyCode);
            };

            control.KeyDown += keyDown;
            cleanup.AddDisposable(() => control.KeyDown -= keyDown);
        }

        public void Dispose()
        {
            cleanup.Dispose();
        }
    }

    public class FormModifierPresses : KeyModifiers, IDisposable, ICanChange<KeyModifier[]>
    {
        DisposableObject cleanup = new();

        public ISignal Changed => activeModifiers.Changed;
        public KeyModifier[] Value => activeModifiers.Value.ToArray();

        public void Dispose()
        {
            cleanup.Dispose();
        }

        public FormModifierPresses(Control control)
        {
            KeyEventHandler keyDown = (ss, ee) =>
            {
                Set(ee.KeyCode);
            };

            KeyEventHandler keyUp = (ss, ee) =>
            {
                Reset(ee.KeyCode);
            };

            control.KeyDown += keyDown;
            control.KeyUp += keyUp;

            cleanup.AddDisposables(
                Disposables.Do(() => control.KeyDown -= keyDown),
                Disposables.Do(() => control.KeyUp -= keyUp)
            );
        }
    }

    public class KeyModifiers
    {
        protected Changeable<HashSet<KeyModifier>> activeModifiers = new(new());

        /// <summary>
        /// Sentinel meaning no key is remembered; Set and Reset compare against it through last.
        /// </summary>
        private const Keys NULL = Keys.KanaMode;
        private Keys last = NULL;

        public KeyModifiers()
        {
            activeModifiers.Subscribe(mods =>
            {
                Log.Debug(string.Join(",", mods));
            });
        }

        public bool IsPressed(params KeyModifier[] keyModifiers)
        {
            // True only for exactly the held set. Alt alone fails while Alt and Shift are held.
            // Elements are compared as sets, regardless of order.
            return new HashSet<KeyModifier>(keyModifiers).SetEquals(activeModifiers.Value);
        }

        /// <summary>
        /// Holding a key repeats KeyDown; comparing with the last key skips the repeats, e.g.
        /// holding Shift adds it once. Non-modifier keys still become last but map ignores them.
        /// </summary>
        public void Set(Keys key)
        {
            if (key == last)
            {
                return;
            }
            last = key;

            map(key, addModifier);
        }
        void addModifier(KeyModifier key) =>
            activeModifiers.Update(hash =>
            {
                hash.Add(key);
            });

        public void Reset(Keys key)
        {
            // Releasing the remembered key clears it so its next press is handled again; the
            // modifier is removed whatever last held.
            if (key == last)
            {
                last = NULL;
            }

            map(key, removeModifier);
        }
        void removeModifier(KeyModifier key) =>
            activeModifiers.Update(hash =>
            {
                hash.Remove(key);
            });

        /// <summary>
        /// Only Menu (Alt), ControlKey and ShiftKey map to a modifier; for any other key the action
        /// is not called.
        /// </summary>
        void map(Keys key, Action<KeyModifier> action)
        {
            if (key == Keys.Menu)
            {
                action(KeyModifier.Alt);
                return;
            }

            if (key == Keys.ControlKey)
            {
                action(KeyModifier.Strg);
                return;
            }

            if (key == Keys.ShiftKey)
            {
                action(KeyModifier.Shift);
                return;
            }
        }
    }
}
