extern alias Tracker;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using DialogForm = Tracker::GameplayTimeTracker.DialogForm;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// One run of the tracker as its exe runs: the program's own Program.Main on a UI thread, in an
    /// application domain of its own (ApplicationCore is a singleton), from the test folder, which
    /// holds what out/ holds. Dialogs are answered as a user answers them. Calls given to Do must
    /// not capture variables, since they cross into the run's domain.
    /// </summary>
    public sealed class TrackerRun : IDisposable
    {
        private static TrackerRun last;

        private readonly AppDomain domain;
        private readonly Program program;

        private TrackerRun(DialogResult answer)
        {
            // One program at a time: a run that a failed test left behind would make this one a
            // second instance.
            if (last != null && last.program.Running)
            {
                last.program.Exit(DialogResult.OK);
            }

            last = this;
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
            };
            domain = AppDomain.CreateDomain("tracker run", null, setup);
            program = (Program)domain.CreateInstanceAndUnwrap(typeof(Program).Assembly.FullName, typeof(Program).FullName);
            program.Start(answer);
        }

        public static string UserDataPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");

        /// <summary>
        /// Starts the program and waits until it is initialized, answering every question with
        /// the given answer (Yes creates the profile database on a first start).
        /// </summary>
        public static TrackerRun Start(DialogResult answer = DialogResult.Yes)
        {
            return new TrackerRun(answer);
        }

        /// <summary>
        /// A first start on new user data, with the main window open and no start-up tips.
        /// </summary>
        public static TrackerRun StartWithMainWindow()
        {
            DeleteUserData();
            TrackerRun run = Start(DialogResult.Yes);
            run.Do(() =>
            {
                Core.Instance.Entities.ConfigurationSettings.DisplayStartupTips = false;
                Core.Instance.DisplayMainForm();
                return true;
            });
            return run;
        }

        /// <summary>
        /// Repeats the step on the program's UI thread until it reports done.
        /// </summary>
        public void Until(Func<bool> step)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!Do(step))
            {
                Xunit.Assert.True(DateTime.Now < end);
                Thread.Sleep(200);
            }
        }

        public static void DeleteUserData()
        {
            if (Directory.Exists(UserDataPath))
            {
                Directory.Delete(UserDataPath, true);
            }
        }

        /// <summary>
        /// True while Program.Main has not returned.
        /// </summary>
        public bool Running => program.Running;

        /// <summary>
        /// Runs the call on the program's UI thread and returns its result.
        /// </summary>
        public T Do<T>(Func<T> call) => program.Do(call);

        /// <summary>
        /// Waits until the condition holds, answering every message dialog of the program with
        /// the button of the given result and closing any other modal window.
        /// </summary>
        public bool WaitFor(Func<bool> condition, DialogResult answer, int seconds = 120) => program.WaitFor(condition, answer, seconds);

        /// <summary>
        /// Exit from the tray menu, answered with the given answer; true when Program.Main has
        /// returned.
        /// </summary>
        public bool Exit(DialogResult answer) => program.Exit(answer);

        /// <summary>
        /// Exits a program still running. The domain is not unloaded: Mono's Windows Forms do not
        /// survive the unload of a domain that used them.
        /// </summary>
        public void Dispose()
        {
            if (program.Running)
            {
                program.Exit(DialogResult.OK);
            }
        }

        /// <summary>
        /// The run inside its own domain.
        /// </summary>
        private sealed class Program : MarshalByRefObject
        {
            private Thread uiThread;

            /// <summary>
            /// Runs Program.Main on a UI thread and waits until the program is initialized or has
            /// ended, answering the dialogs on the way.
            /// </summary>
            public void Start(DialogResult answer)
            {
                MethodInfo main = typeof(Core).Assembly.GetType("GameplayTimeTracker.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                uiThread = new Thread(() =>
                {
                    try
                    {
                        main.Invoke(null, new object[] { new string[0] });
                    }
                    catch (TargetInvocationException exception)
                    {
                        Console.WriteLine(exception.InnerException);
                    }
                });
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.IsBackground = true;
                uiThread.Start();
                WaitFor(() => !uiThread.IsAlive || Core.Instance.Initialized, answer, 180);
            }

            public bool Running => uiThread.IsAlive;

            public T Do<T>(Func<T> call)
            {
                return (T)Core.Instance.HiddenFormInstance.Invoke(call);
            }

            public bool WaitFor(Func<bool> condition, DialogResult answer, int seconds)
            {
                DateTime end = DateTime.Now.AddSeconds(seconds);
                while (!condition())
                {
                    if (DateTime.Now > end)
                    {
                        return false;
                    }

                    AnswerDialogs(answer);
                    Thread.Sleep(200);
                }

                return true;
            }

            public bool Exit(DialogResult answer)
            {
                DateTime end = DateTime.Now.AddSeconds(answer == DialogResult.OK ? 120 : 3);
                DateTime nextClose = DateTime.MinValue;
                // The field, not the property: the property would make a new form once the
                // program has let its own go.
                var hiddenForm = (Form)typeof(Core).GetField("hiddenFormInstance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Core.Instance);
                while (uiThread.IsAlive && DateTime.Now < end)
                {
                    // Mono drops a close asked for while a modal window is open, so it is asked
                    // again once none is.
                    if (DateTime.Now >= nextClose && hiddenForm != null && !hiddenForm.IsDisposed && !System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(form => form.Modal))
                    {
                        try
                        {
                            hiddenForm.BeginInvoke((Action)(() => hiddenForm.Close()));
                        }
                        catch (InvalidOperationException)
                        {
                            // Closed meanwhile.
                        }
                        nextClose = DateTime.Now.AddSeconds(2);
                    }

                    AnswerDialogs(answer);
                    Thread.Sleep(200);
                }

                return !uiThread.IsAlive;
            }

            private static void AnswerDialogs(DialogResult answer)
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.IsHandleCreated || !form.Visible || !form.Modal)
                    {
                        continue;
                    }

                    var dialog = form as DialogForm;
                    Button button = dialog?.actionButton2.Visible == true && dialog.actionButton2.DialogResult == answer
                        ? dialog.actionButton2
                        : dialog?.actionButton1;
                    form.BeginInvoke((Action)(() =>
                    {
                        if (button != null)
                        {
                            button.PerformClick();
                        }
                        else
                        {
                            form.Close();
                        }
                    }));
                }
            }
        }
    }
}
