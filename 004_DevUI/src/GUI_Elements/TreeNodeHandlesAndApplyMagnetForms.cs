/*
 * Tracks tree nodes by ID, provides a base UserControl whose scope ends with its window handle,
 * and shows a small top-most window for device access tasks. TreeNodeAdvHandler keeps one
 * TreeNodeAdvHandle per ID and points it at the current TreeNodeAdv, swapping its Expanded and
 * Collapsed handlers. ApplyMagnetForm.ShowForm builds a panel and a SingleControlForm, closes that
 * form when the task completes, and kills the task when the form closes or the returned disposable
 * is disposed.
 */
using Aga.Controls.Tree;
using DevUI.Controls;
using DevUI.WinForms;
using DynamicData;
using DynamicData.Binding;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Windows.Forms;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Linq;
using NorleRo.Logging;

namespace DevUI.GUI_Elements {
  using static NorleRo.CleanUp.Disposables;

  /// <summary>
  /// Keeps one handle per ID, so a rebuilt tree node with a known ID reuses its existing handle.
  /// </summary>
  public class TreeNodeAdvHandler : ITreeNodeAdvHandle {
    private Dictionary<int, TreeNodeAdvHandle> cache = new();
    private IEnumerable<TreeNodeAdvHandle> handles => cache.Values;
    /// <summary>
    /// A new composite over the current handles is built on each access; disposing it detaches node
    /// events but leaves the cache filled.
    /// </summary>
    private IDisposable disposable => new DisposableComposite(handles);
    public void UpdateReference(TreeNodeAdv node) {
      // Nodes whose Tag is not an IHasID are ignored.
      if(node.Tag is IHasID registeredNode) UpdateReference(registeredNode.ID, node);
    }
    public void UpdateReference(int id, TreeNodeAdv node) {
      // A known ID has its handle pointed at the new node; otherwise a handle is added.
      if(cache.TryGetValue(id, out TreeNodeAdvHandle h)) {
        h.UpdateReference(id, node);
      } else cache.TryAdd(id, new(id, node));
    }
    /// <summary>
    /// isValid is always true, so every cached handle expands its node.
    /// </summary>
    public void RestoreState() => handles.Where(handle => handle.isValid).ForEach(handle => handle.RestoreState());
    public void Validate() => handles.ForEach(handle => handle.Validate());
    public void Invalidate() => Dispose();
    public void Dispose() => disposable.Dispose();
  }
  public class TreeNodeAdvHandle : IHasID, ITreeNodeAdvHandle {
    private TreeNodeAdv node;
    public int ID { get; }
    public void Expand() => node.Expand();
    public void Collapse() => node.Collapse();
    /// <summary>
    /// A constant true, so Validate never calls Invalidate.
    /// </summary>
    public bool isValid => true;
    private bool isExpanded = true;
    protected IDisposable subscriptions = Disposables.DoNothing;
    public TreeNodeAdvHandle(int id, TreeNodeAdv node) {
      ID = id;
      UpdateReference(id, node);
    }
    public void Validate() {
      if(!isValid) Invalidate();
    }
    /// <summary>
    /// After this, node is null, so Expand, Collapse and RestoreState throw until UpdateReference
    /// sets a node.
    /// </summary>
    public void Invalidate() {
      node = null;
      subscriptions.Dispose();
    }
    /// <summary>
    /// The old handlers are removed before the new ones are attached; the removal lambdas capture
    /// newNode, so they detach from the node they were added to.
    /// </summary>
    public void UpdateReference(int id, TreeNodeAdv newNode) {
      node = newNode;
      subscriptions.Dispose();
      var exp = new EventHandler<TreeViewAdvEventArgs>((ss, ee) => isExpanded = true);
      node.Expanded += exp;
      var coll = new EventHandler<TreeViewAdvEventArgs>((ss, ee) => isExpanded = false);
      node.Collapsed += coll;
      subscriptions = DoCollect(() => newNode.Expanded -= exp, () => newNode.Collapsed -= coll);
    }
    public void RestoreState() {
      node.Expand();
    }

    public void Dispose() => subscriptions.Dispose();
  }
  /// <summary>
  /// Scope is disposed when the window handle is destroyed or when Dispose is called through this
  /// type.
  /// </summary>
  public class UserControlBase : UserControl, GUI_Elements.Interfaces.IUserControl {
    public IScope Scope => _cleanup;
    private DisposableObject _cleanup = new();
    private IContainer components = null;

    public UserControlBase() {
      InitializeComponent();
      HandleDestroyed += (ss, ee) => _cleanup.Dispose();
    }
    protected void Invoke(Action action) => this.InvokeOrCallOrWhatever(action);
    public Point MouseLocation => MousePosition;

    /// <summary>
    /// new hides Component.Dispose rather than overriding it, so this runs only through a
    /// UserControlBase reference; other paths rely on the HandleDestroyed hook.
    /// </summary>
    new public void Dispose() {
      _cleanup.Dispose();
      ((Component)this).Dispose();
    }

    /// <summary>
    /// Disposes designer components only on an explicit dispose, not from the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      SuspendLayout();
      AutoScaleDimensions = new SizeF(10F, 25F);
      AutoScaleMode = AutoScaleMode.Font;
      Name = "UserControlBase";
      Size = new Size(56, 30);
      ResumeLayout(false);
    }
  }
  public class ApplyMagnetLogForm {
    public Size InitSize { get; init; } = new(0, 0);
    public Point InitLocation { get; init; } = new(0, 0);
    Panels.ApplyMagnetPanel panel;
    (bool hasPoint, Getter<Point> getter) parent = (false, () => new Point());
    /// <summary>
    /// A panel is built here only so its size can serve as InitSize.
    /// </summary>
    public ApplyMagnetLogForm() {
      panel = new Panels.ApplyMagnetPanel();
      InitSize = panel.Size;
    }
    public ApplyMagnetLogForm(UserControls.FormBase parent) : this() { this.parent = (true, parent.LocationCenterParent); }

  }
  public class ApplyMagnetForm {
    private
    (bool hasPoint, Getter<Point> getter) parent = (false, () => new Point());
    /// <summary>
    /// good and bad are applied to the panel only when has is true.
    /// </summary>
    public (bool has, Color good, Color bad) BadColorPlug { get; set; } = (false, default, default);
    /// <summary>
    /// When true, each ShowForm disposes the previous form's disposable, which closes that window
    /// and kills its task.
    /// </summary>
    public bool OneFormOnly { get; set; } = true;
    public bool AutoRetry { get; init; } = false;
    IDisposable lastForm = Disposables.DoNothing;
    public ApplyMagnetForm() { }
    public ApplyMagnetForm(UserControls.FormBase parent) { this.parent = (true, parent.LocationCenterParent); }

    /// <summary>
    /// Disposing the result closes the form, if it is still open, and kills the task.
    /// </summary>
    public IDisposable ShowForm(DallaDex.Communication.IDeviceAccessTask task, ExceptionDescriptor format = null) {
      var disposable = new DisposableComposite();
      if(OneFormOnly) {
        lastForm.Dispose();
        lastForm = disposable;
      }

      Action start = () => {
        var panel = new Panels.ApplyMagnetPanel();
        if(BadColorPlug.has) panel.SetColors(BadColorPlug.good, BadColorPlug.bad);
        // Location matters only with Manual; with CenterParent the form ignores it.
        var form = new WinForms.SingleControlForm(panel) {
          StartPosition = parent.hasPoint ? FormStartPosition.Manual : FormStartPosition.CenterParent,
          Location = parent.getter(),
          FormBorderStyle = FormBorderStyle.FixedToolWindow,
          TopMost = true,
          Text = task.Name
        };
        // Makes sure Close is requested once; _closeForm sets it before calling Close, so the
        // FormClosing handler skips its branch instead of recursing.
        var closeInvoke = false;
        // Kill runs on every call, even when the form is already closing.
        Action _closeForm = ()=> {
          if(!closeInvoke) {
            closeInvoke = true;
            form.InvokeOrCallOrWhatever(form.Close);            
          }
          task.Kill();
        };
        // Do(_closeForm) lets disposal close the form; the Completed subscription closes it when
        // the task finishes.
        disposable.Add(Collect(
          task.Completed.Subscribe(_closeForm),
          Do(_closeForm)
        ));
        // When the user closes the form, disposing runs _closeForm once through Do, then it runs
        // again here; Close is skipped both times because closeInvoke is already set, so only Kill
        // runs, twice.
        form.FormClosing += (ss, ee) => {
          if(!closeInvoke) {
            closeInvoke = true;
            disposable.Dispose();
            _closeForm();
          }
        };
        // Passed to form.Show; the view ends with the panel's scope and with the returned
        // disposable, and is created before the task restarts.
        Action show = () => {
          new ApplyMagnetPanelView(panel, task, format) {
            AutoRetry = this.AutoRetry
          }
          .DisposeWith(panel.Scope)
          .Apply(_ => disposable.Add(_));
          task.Restart();
        };
        form.Show(show);
      };
      // The form is built and shown synchronously before the disposable is returned.
      start(); return disposable;
    }


  }
}
