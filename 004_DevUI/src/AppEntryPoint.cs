/*
 * Starts the UI. The constructor records itself as the static Instance, applies a non-empty
 * version to the form builder and configures WinForms if it is not yet running. Run takes a form
 * constructor, either given or created from its type, and hands it to the debug, production or
 * customer form that ReleaseContextWrapper's Invoke picks. It then disposes this scope.
 */
using System;
using System.Reactive.Subjects;
using DevUI.Controls;
using DevUI.FormBuilders;
using Serilog.Events;
using NorleRo.CleanUp;
using NorleRo.Helpers;

namespace DevUI
{
    public class AppEntryPoint : Scope
    {
        public static AppEntryPoint Instance { get; private set; } 

        public static ReleaseMode Configuration { get; private set; } 

        public string Version { get; }

        public AppEntryPoint(string Version = "")
        {
            // Every construction overwrites Instance, so it points to the most recently created
            // entry point.
            Instance = this;

            if (Version != "")
            {
                WinForms.Forms.FormBuilder.Version.Value = Version;
            }
            if (!WinformsConfig.IsRunning)
            {
                WinformsConfig.Configurate();
            }

            this.Version = Version;
        }

        public void Run<TFormConstructor>()
             where TFormConstructor : IFormConstructor
        {
            // Activator needs a public parameterless constructor on TFormConstructor.
            var constructor = (TFormConstructor)Activator.CreateInstance(typeof(TFormConstructor));
            Run(constructor);
        }

        public void Run(IFormConstructor constructor)
        {
            ReleaseContextWrapper action = new()
            {
                OnDebug = () =>
                {
                    NorleRo.LoggerConfig.StartSerilog();
                    var form = new DebugForm();
                    form.RunWithDocumentation(constructor);
                }
                ,
                OnProduction = () =>
                {
                    IxdaVel.LoggerConfig.LogUSBCommunication = true;
                    var form = new ReleaseForm(new Subject<LogEvent>());
                    form.Run(constructor);
                }
                ,
                OnCustomer = () =>
                {
                    var form = new CustomerForm();
                    form.Run(constructor);
                }
            };
            action.Invoke();

            // Dispose from Scope runs once Invoke returns.
            Dispose();
        }
    }
}
