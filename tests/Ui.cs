using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using I8120PM_DotNET;
using PAC_CAN_Power_Meter_Utility_XPe;
using Xunit;

// One simulated module and one set of forms: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PAC_CAN_Power_Meter_Utility_XPe.Tests
{
    /// <summary>
    /// Form_Main as Program.Main creates it, driven as a user would: buttons are clicked, messages
    /// pumped so its timers tick, message boxes answered and read, steps run inside its dialogs.
    /// </summary>
    sealed class Ui : IDisposable
    {
        public const byte Slot = 1;
        public readonly Form_Main Main;
        public readonly List<string> Messages = new List<string>();
        // Answers for the coming message boxes, in order; OK where none is left.
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        readonly List<Exception> errors = new List<Exception>();
        readonly Dictionary<Form, DialogResult> answered = new Dictionary<Form, DialogResult>();
        readonly System.Windows.Forms.Timer boxes = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>Opens the main window; with ids, the module is given that meter list and activated.</summary>
        public Ui(params byte[] ids)
        {
            Application.ThreadException += OnError;
            boxes.Tick += AnswerBoxes;
            boxes.Start();
            Main = new Form_Main();
            Main.Show();
            Pump(200);
            if (ids.Length == 0) return;
            I8120PM.I8120PM_ActiveModule(Slot);
            I8120PM.I8120PM_SetPMIDs(Slot, (byte)ids.Length, ids);
            Click(Main, "Btn_Active");
        }

        void OnError(object sender, ThreadExceptionEventArgs e) { errors.Add(e.Exception); }

        void AnswerBoxes(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name != "MessageBoxForm") continue;
                if (!answered.ContainsKey(f))
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    answered[f] = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                }
                // Set again on each tick, in case the box was answered before its modal loop began.
                f.DialogResult = answered[f];
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
            Pump(100);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Clicks a button of the main window that opens dialog T, runs steps in it, then closes it.</summary>
        public void InDialog<T>(string button, Action<T> steps) where T : Form
        {
            Exception failed = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                Pump(300);
                try { steps(dialog); }
                catch (Exception ex) { failed = ex; }
                dialog.Close();
            };
            timer.Start();
            Click(Main, button);
            timer.Dispose();
            if (failed != null) throw new Exception("in " + typeof(T).Name, failed);
        }

        /// <summary>Picks one meter row of the main window, as a click would, and lets the reading timer tick.</summary>
        public void Choose(int row)
        {
            var list = Find<ListView>(Main, "ListView_AllMeter");
            list.SelectedItems.Clear();
            list.Items[row].Selected = true;
            Pump(700);
        }

        /// <summary>The text of the main window's channel box n (1 to 4).</summary>
        public string Channel(int n) { return Find<TextBox>(Main, "TBox_CH" + n).Text; }

        public string[] Rows()
        {
            return Find<ListView>(Main, "ListView_AllMeter").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        public void Dispose()
        {
            Main.Close();
            Pump(100);
            boxes.Dispose();
            Application.ThreadException -= OnError;
            Assert.Empty(errors);
        }
    }
}
