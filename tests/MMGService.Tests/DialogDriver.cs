using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace MMGService.Tests
{
    /// <summary>
    /// Plays the doctor at the library's dialogs: a WinForms timer, ticking inside the dialog's
    /// own message loop, waits for each expected window (by its class) on top, then acts on it.
    /// When no step can be played for 10 seconds it closes the open windows, so the test fails
    /// instead of hanging.
    /// </summary>
    public sealed class DialogDriver : IDisposable
    {
        private readonly Queue<KeyValuePair<string, Action<Form>>> _steps = new Queue<KeyValuePair<string, Action<Form>>>();
        private readonly Timer _timer = new Timer { Interval = 100 };
        private DateTime _lastStep = DateTime.Now;

        /// <summary>Texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();

        public DialogDriver()
        {
            _timer.Tick += delegate { Tick(); };
            _timer.Start();
        }

        /// <summary>On the window of class <paramref name="formClass"/>: fill the boxes, then click.</summary>
        public DialogDriver On(string formClass, string button, params string[] boxNameAndText)
        {
            _steps.Enqueue(new KeyValuePair<string, Action<Form>>(formClass, form =>
            {
                for (int i = 0; i < boxNameAndText.Length; i += 2)
                    form.Controls[boxNameAndText[i]].Text = boxNameAndText[i + 1];
                Button target = form.Controls.OfType<Button>().Single(b => b.Text == button);
                form.BeginInvoke(new Action(target.PerformClick));
            }));
            return this;
        }

        /// <summary>On the message box that is shown next: note its text and click OK.</summary>
        public DialogDriver Ok()
        {
            return On("MessageBoxForm", "OK");
        }

        public bool Done
        {
            get { return _steps.Count == 0; }
        }

        private void Tick()
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (top != null && DateTime.Now - _lastStep > TimeSpan.FromSeconds(10))
                top.Close();
            if (_steps.Count == 0 || top == null || top.GetType().Name != _steps.Peek().Key)
                return;
            _lastStep = DateTime.Now;

            // Mono's message box draws its text and keeps it in this field.
            FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
                Messages.Add((string)text.GetValue(top));

            _steps.Dequeue().Value(top);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
