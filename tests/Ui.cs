using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gateway;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace evmeTo.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: private controls and handlers are reached by
    /// name, modal dialogs are answered from a timer while they are open.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static GatewayStub gateway;

        public static GatewayStub Gateway
        {
            get
            {
                if (gateway == null)
                {
                    gateway = new GatewayStub(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.txt"));
                    gateway.Start();
                }
                return gateway;
            }
        }

        /// <summary>
        /// Waits out the late answers to a closed session's release requests, which would
        /// otherwise reach the next session on the program's fixed receive port.
        /// </summary>
        public static void Settle()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Until(() => watch.ElapsedMilliseconds > 1000);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static void Click(object o, string button)
        {
            Call(o, button + "_Click", null, EventArgs.Empty);
        }

        public static void Until(Func<bool> done, int ms = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next file dialog with path, as a user typing it and pressing Open or Save.</summary>
        public static void ChooseFile(string path)
        {
            OnDialog<Form>(d =>
            {
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                d.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }, d => d.GetType().Name == "DialogForm");
        }

        /// <summary>Runs answer on the first open form that fits, once it is shown.</summary>
        public static void OnDialog<T>(Action<T> answer, Func<T, bool> fits = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (fits == null || fits(f)));
                if (form == null)
                    return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }
    }
}
