using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace PDANetApp.Tests
{
    /// <summary>
    /// Drives the forms as a waiter would: calls their handlers and answers the dialogs and
    /// message boxes that they open.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Any).SetValue(o, value);
        }

        /// <summary>Calls an event handler of a form as its control would.</summary>
        public static void Call(object o, string handler, EventArgs e = null)
        {
            o.GetType().GetMethod(handler, Any | BindingFlags.DeclaredOnly).Invoke(o, new object[] { null, e ?? EventArgs.Empty });
        }

        public static bool IsMessageBox(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Runs action; every form that it opens is handed once to onForm, and the captions of
        /// the message boxes are returned. A message box that onForm leaves open gets answer.
        /// </summary>
        public static List<string> Drive(Action action, Action<Form> onForm = null, DialogResult answer = DialogResult.OK)
        {
            List<string> boxes = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Exception error = null;
            Action<Form> handle = f =>
            {
                try { onForm(f); }
                catch (Exception e)
                {
                    // a failed step closes every form, so that the action returns and the test fails
                    error = error ?? e;
                    foreach (Form open in new List<Form>(OpenForms())) open.Close();
                }
            };
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(OpenForms()))
                {
                    if (!f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    if (!IsMessageBox(f))
                    {
                        // posted, so that the message boxes it opens are answered by later ticks
                        if (onForm != null) f.BeginInvoke(handle, f);
                        continue;
                    }
                    boxes.Add(f.Text);
                    if (onForm != null) onForm(f);
                    if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = answer;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (error != null) throw new Exception("a step failed", error);
            return boxes;
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
