using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevUI.Controls;

namespace DevUI.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Objekt oder Parent bekommt die Focus beim Focus auf Control
        /// </summary>
        public static void NoFocus(this Control control, Control Blitzableiter)
        {
            // The control is skipped by Tab, and any focus it receives is handed on to
            // Blitzableiter.
            control.TabStop = false;
            control.GotFocus += (_, _) => Blitzableiter.Focus();
        }
        
        /// <summary>
        /// Prevent Flickering. Only set to true when SystemInformation.TerminalServerSession is false
        /// </summary>
        public static void SetDoubleBuffered(this Control c)
        {
            if (SystemInformation.TerminalServerSession)
            {
                return;
            }

            // DoubleBuffered is protected on Control, so it is set through reflection.
            PropertyInfo controlProperty = typeof(Control)
                .GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            controlProperty.SetValue(c, true, null);
        }


        public static void DisposeWithControl(this IDisposable self, Control control)
        {
            // Disposes when the handle is destroyed, which also happens when a handle is
            // recreated. A control that never gets a handle never disposes it.
            control.HandleDestroyed += (ss, ee) => self.Dispose();
        }

        public static void SubscribeWithControl<TType>(this IObservable<TType> self, Control control, Action<TType> onNext)
        {
            self
                .Subscribe(next =>
                {
                    control.InvokeOrCallOrWhatever(() =>
                    {
                        onNext(next);
                    });
                })
                .DisposeWithControl(control);
        }
        
        public static void SubscribeWithControl<TType>(this IObservable<TType> self, Control control, Action<TType> onNext, Action onCompleted)
        {
            self
                .Subscribe(
                    next =>
                    {
                        control.InvokeOrCallOrWhatever(() => onNext(next));
                    },
                    () =>
                    {
                        control.InvokeOrCallOrWhatever(() => onCompleted());
                    })
                .DisposeWithControl(control);
        }

        /// <summary>
        /// Subscribes only to keep the source alive until the control's handle goes away. Items are
        /// discarded.
        /// </summary>
        public static void SubscribeAndDisposeWith<TType>(this IObservable<TType> self, Control control)
        {
            self.SubscribeWithControl(control, next =>
            {
            });
        }

        #region Thread-safe property setter
        /// <summary>
        /// Auxiliary method for /// <see cref="SetPropertyThreadSafe{TResult}(Control, Expression{Func{TResult}}, TResult)"/>.
        /// </summary>
        private delegate void SetPropertyThreadSafeDelegate<TResult>(
            Control @this,
            Expression<Func<TResult>> property,
            TResult value);

        /// <summary>
        /// Extension method to set a control property trough a
        /// deferred invocation mechanism if necessay,
        /// according to MSDN's guidelines.
        /// </summary>
        /// <typeparam name="TResult">Type of the property.</typeparam>
        /// <param name="this">Control having the proerty to be set.</param>
        /// <param name="property">Property expression (e.g. () => Visibility).</param>
        /// <param name="value">Value to be set.</param>
        public static void SetPropertyThreadSafe<TResult>(
            this Control @this,
            Expression<Func<TResult>> property,
            TResult value)
        {
            // Every exception is swallowed, including the ArgumentException for an invalid
            // expression. The property then simply stays unchanged.
            try
            {
                @this.setPropertyThreadSafe(property, value);
            }
            catch { /* ignored */ } // В противном случае рухнет
        }

        /// <summary>
        /// Internal method, use /// <see cref="SetPropertyThreadSafe{TResult}(Control, Expression{Func{TResult}}, TResult)"/>
        /// to set control properties trough thread-safe delegates.
        /// </summary>
        private static void setPropertyThreadSafe<TResult>(
            this Control @this,
            Expression<Func<TResult>> property,
            TResult value)
        {
            // The body must be a member access such as () => label.Text. Any other body fails
            // here, and the failure is swallowed by the public wrapper.
            var propertyInfo = (property.Body as MemberExpression)!.Member as PropertyInfo;


            if (propertyInfo == null ||
                !propertyInfo.ReflectedType!.IsAssignableFrom(@this.GetType()) ||
                @this.GetType().GetProperty(propertyInfo.Name, propertyInfo.PropertyType) == null)
            {
                throw new ArgumentException("The lambda expression 'property' must reference a valid property on this Control.");
            }

            if (@this.InvokeRequired)
            {
                // Re-dispatches through the public wrapper on the UI thread, where the else branch
                // runs. Invoke blocks the caller until it finishes.
                @this.Invoke((SetPropertyThreadSafeDelegate<TResult>)SetPropertyThreadSafe, new object[] { @this, property, value });
            }
            else
            {
                // Sets the property by name on the runtime type of the control.
                @this.GetType().InvokeMember(propertyInfo.Name, BindingFlags.SetProperty, null, @this, new object[] { value });
            }
        }
        #endregion

    }
}
