using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace C182.Tests
{
    /// <summary>
    /// Plays steps as a user would, on a WinForms timer that ticks inside whatever message loop
    /// runs, a dialog's or a message box's included. Each step is tried on every tick until it
    /// returns true. Clicks are posted, so a dialog that one opens runs its own loop.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// The message boxes answered, as "caption: text".
        /// </summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Calls run, which makes the forms and runs a message loop, on a new thread, so that no
        /// message that an earlier loop left behind, such as the quit of Application.Exit, ends
        /// this one. Meanwhile the steps are played. After the last step and a few quiet ticks the
        /// open forms are closed, and any question that closing asks is answered with its first
        /// button, so that run returns. A failing or timed-out step is thrown here.
        /// </summary>
        public static void Play(Action run, params Func<bool>[] steps)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    PlayHere(run, steps);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        private static void PlayHere(Action run, Func<bool>[] steps)
        {
            Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
            HashSet<Form> closing = new HashSet<Form>();
            int quietTicks = 0;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                try
                {
                    if (queue.Count > 0 && queue.Peek()())
                    {
                        queue.Dequeue();
                    }
                    if (queue.Count > 0 && DateTime.Now > deadline)
                    {
                        throw new TimeoutException("Step " + (steps.Length - queue.Count + 1) + " did not happen; messages: "
                            + string.Join(" | ", Messages));
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                    queue.Clear();
                }
                if (queue.Count == 0)
                {
                    Form box = MessageBox();
                    if (box != null)
                    {
                        quietTicks = 0;
                        box.Controls.OfType<Button>().First().PerformClick();
                        return;
                    }
                    // A message box that was just answered may still unwind its loop.
                    if (++quietTicks < 3)
                    {
                        return;
                    }
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().Where(closing.Add).Take(1))
                    {
                        form.BeginInvoke((MethodInvoker)form.Close);
                    }
                }
            };
            Messages.Clear();
            timer.Start();
            try
            {
                run();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure == null && queue.Count > 0)
            {
                failure = new Exception("The loop ended before step " + (steps.Length - queue.Count + 1));
            }
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        public static Func<bool> Do(Action action)
        {
            return () => { action(); return true; };
        }

        /// <summary>
        /// Waits for the control, then clicks it.
        /// </summary>
        public static Func<bool> Click(Func<Control> find)
        {
            return () =>
            {
                Control control = find();
                if (control == null || !control.Visible)
                {
                    return false;
                }
                control.BeginInvoke((MethodInvoker)(() =>
                {
                    if (control is Button) ((Button)control).PerformClick();
                    else if (control is RadioButton) ((RadioButton)control).PerformClick();
                    else ((CheckBox)control).Checked = !((CheckBox)control).Checked;
                }));
                return true;
            };
        }

        /// <summary>
        /// Waits for a message box whose text holds the given words, and presses a button.
        /// </summary>
        public static Func<bool> Answer(string words, string button = "OK")
        {
            return () =>
            {
                Form box = MessageBox();
                if (box == null)
                {
                    return false;
                }
                string text = box.Text + ": " + typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm")
                    .GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
                Messages.Add(text);
                if (!text.Contains(words))
                {
                    throw new Exception("Unexpected message: " + text);
                }
                box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                return true;
            };
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().FirstOrDefault();
        }

        public static Form MessageBox()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// Copies a folder's files over another's, making folders as needed.
        /// </summary>
        public static void CopyTree(string source, string target)
        {
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = target + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }
    }
}
