using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TubeTracker.Tests
{
    /// <summary>
    /// Runs the program's forms on one window thread, and answers the modal windows they open:
    /// each answer waits for the next window of its kind and acts on it, so no test leaves a modal
    /// window waiting. A step that takes longer than a minute closes every window and fails.
    /// </summary>
    static class Ui
    {
        static Form host;
        static readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Form window = null;
            // Only locals here: the thread must not wait for this type's initializer.
            var thread = new Thread(() =>
            {
                window = new Form { ShowInTaskbar = false };
                IntPtr handle = window.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) => AnswerNext();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            host = window;
        }

        public static void Run(Action action)
        {
            Get<object>(() => { action(); return null; });
        }

        public static T Get<T>(Func<T> function)
        {
            if (!host.InvokeRequired)
            {
                return function();
            }
            T result = default(T);
            Exception error = null;
            IAsyncResult done = host.BeginInvoke(new MethodInvoker(() =>
            {
                try { result = function(); }
                catch (Exception e) { error = e; }
            }));
            if (!done.AsyncWaitHandle.WaitOne(60000))
            {
                host.BeginInvoke(new MethodInvoker(CloseAll));
                throw new TimeoutException("A window was left waiting: " + string.Join(", ", OpenForms()));
            }
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
            return result;
        }

        public static void Reset()
        {
            lock (answers)
            {
                answers.Clear();
            }
        }

        /// <summary>
        /// Acts on the next window of type T that shows.
        /// </summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            Answer(form => form is T, form => act((T)form));
        }

        /// <summary>
        /// Answers the next message box with the given button.
        /// </summary>
        public static void AnswerMessage(DialogResult result)
        {
            Answer(form => form.GetType().Name == "MessageBoxForm", form => form.DialogResult = result);
        }

        /// <summary>
        /// Puts the path into the next file dialog and accepts it.
        /// </summary>
        public static void AnswerFile(string path)
        {
            Answer(form => form.GetType().FullName.Contains("CommonDialog"), form =>
            {
                All(form).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(form).OfType<Button>().First(x => x.Text.Contains("Save") || x.Text.Contains("Open")).PerformClick();
            });
        }

        static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            lock (answers)
            {
                answers.Enqueue(form =>
                {
                    if (!form.Visible || !match(form))
                        return false;
                    form.BeginInvoke(new MethodInvoker(() => act(form)));
                    return true;
                });
            }
        }

        static void AnswerNext()
        {
            lock (answers)
            {
                if (answers.Count > 0 && Application.OpenForms.Cast<Form>().ToList().Any(form => answers.Peek()(form)))
                {
                    answers.Dequeue();
                }
            }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        public static List<string> OpenForms()
        {
            return Application.OpenForms.Cast<Form>().Where(x => x != host && x.Visible).Select(x => x.Text + " (" + x.GetType().FullName + ")").ToList();
        }

        static void CloseAll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x != host).ToList())
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Waits on the test's thread until the condition holds, up to a minute.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !Get(condition); i++)
            {
                Thread.Sleep(100);
            }
            Xunit.Assert.True(Get(condition), "Timed out waiting.");
        }

        /// <summary>
        /// Calls a handler or other private method of the form, as its control would.
        /// </summary>
        public static void Call(object form, string method, params object[] args)
        {
            MethodInfo info = form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            object[] values = args.Length > 0 ? args : new object[] { form, EventArgs.Empty };
            try
            {
                info.Invoke(form, values);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }
    }
}
