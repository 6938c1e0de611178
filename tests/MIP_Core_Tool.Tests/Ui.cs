using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIP_Core_Tool.Tests
{
    /// <summary>
    /// Drives the forms as a user would: their handlers are private, and message boxes and
    /// dialogs are modal, so a timer on the same thread answers each one as it opens.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        /// <summary>
        /// The grid's shown rows, each as its cell values joined by spaces.
        /// </summary>
        public static string[] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && r.IsNewRow == false)
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Any).SetValue(target, value);
        }

        /// <summary>
        /// Runs the action; each modal window it opens is handed to onModal (by default its
        /// text is kept and it is closed). Returns the texts of the message boxes.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> onModal = null)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                    if (text != null || onModal == null)
                    {
                        texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                        f.Close();
                    }
                    else
                    {
                        timer.Stop();
                        onModal(f);
                        timer.Start();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }
    }
}
