/*
 * Provides helpers shared by the tests. Until polls a condition while pumping WinForms messages,
 * MessageBoxes answers message boxes from a timer that only ticks while messages are pumped, and
 * Reflect reads fields by name whatever their access. The assembly attribute turns off parallel
 * test runs, because the tests share static state, fixed folders and registry values.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Pumps the forms' messages until a condition holds or the time runs out.</summary>
static class Ui
{
    /// <summary>
    /// Passing a condition that is never true just pumps messages for ms milliseconds.
    /// </summary>
    public static bool Until(Func<bool> done, int ms = 3000)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < ms)
        {
            // DoEvents lets queued WinForms work run, including timer ticks such as the
            // MessageBoxes timer.
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        // Checks once more after the loop, so a condition that became true during the last pump
        // still counts.
        return done();
    }
}

/// <summary>
/// While it lives, answers every message box with Answer and keeps the texts they showed.
/// </summary>
sealed class MessageBoxes : IDisposable
{
    public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
    public DialogResult Answer;
    /// <summary>Runs as each box is answered, while it is still open.</summary>
    public Action Seen;
    /// <summary>
    /// A WinForms timer ticks on the UI thread, so boxes are answered while a box's own modal loop
    /// or Until pumps messages.
    /// </summary>
    readonly Timer timer = new Timer { Interval = 100 };
    /// <summary>
    /// A box that is still visible on the next tick is skipped here instead of being recorded
    /// twice.
    /// </summary>
    readonly System.Collections.Generic.HashSet<Form> answered = new System.Collections.Generic.HashSet<Form>();

    public MessageBoxes(DialogResult answer)
    {
        Answer = answer;
        timer.Tick += delegate
        {
            // Works on a copy, because answering a box closes it and changes
            // Application.OpenForms.
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                if ((f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "nMessageBox") && f.Visible && answered.Add(f))
                {
                    // An nMessageBox shows its text in its single Label, while the other box type
                    // keeps it in the field msgbox_text.
                    Texts.Add(f.GetType().Name == "nMessageBox" ? f.Controls.OfType<Label>().Single().Text : (string)Reflect.Get(f, "msgbox_text"));
                    // Seen runs before DialogResult is set, so it observes state while the box is
                    // still open.
                    if (Seen != null) Seen();
                    f.DialogResult = Answer;
                }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }
}

static class Reflect
{
    const System.Reflection.BindingFlags All = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    public static object Get(object o, string name)
    {
        // Walks up the base types, because GetField with these flags does not find private fields
        // declared in a base class.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, All);
            if (f != null) return f.GetValue(o);
        }
        // Reached only when no type in the chain declares the field.
        throw new MissingFieldException(o.GetType().Name, name);
    }

    public static T Get<T>(object o, string name) { return (T)Get(o, name); }
}
