using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Answers the dialogs that the code under test shows, as a user would: each answer acts on
// the top-most open form once it is no longer the form answered last and has stayed on top a
// moment (a dialog that has just hidden above it may not have ended its loop yet). A form left
// with no answer, or one left waiting over 60 seconds, is closed; Seen keeps the text of each form shown.
sealed class Dialogs : IDisposable
{
    readonly Queue<Func<Form, bool>> answers;
    readonly Timer timer = new Timer { Interval = 10 };
    public readonly List<string> Seen = new List<string>(); // title and message of each form shown
    readonly HashSet<Form> shown = new HashSet<Form>();
    Form last, onTop;
    DateTime lastAnswer = DateTime.Now, onTopSince;

    public Dialogs(params Func<Form, bool>[] _answers)
    {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        answers = new Queue<Func<Form, bool>>(_answers);
        timer.Tick += tick;
        timer.Start();
    }

    void tick(object sender, EventArgs e)
    {
        // OpenForms lists forms in the order they opened, so the last visible one is taken as the
        // top.
        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
        if (top == null)
            return;
        // After 60 seconds with no answer, the top form is closed whatever it is. The clock is
        // restarted so the next form also gets its full 60 seconds.
        if (60 < (DateTime.Now - lastAnswer).TotalSeconds)
        {
            Seen.Add("stuck: " + text(top));
            lastAnswer = DateTime.Now;
            // Close is queued rather than called, so it runs from the dialog's own message loop
            // after this tick returns.
            top.BeginInvoke((Action)top.Close);
            return;
        }
        // The form answered last is skipped until another form is on top, so one answer is never
        // applied to it twice.
        if (top == last)
            return;
        if (shown.Add(top))
            Seen.Add(text(top));
        if (top != onTop)
        {
            onTop = top;
            onTopSince = DateTime.Now;
        }
        // The form must stay on top for 100 ms before it is answered.
        if ((DateTime.Now - onTopSince).TotalMilliseconds < 100)
            return;
        if (answers.Count == 0)
        {
            Seen.Add("unexpected: " + text(top));
            last = top;
            top.BeginInvoke((Action)top.Close);
        }
        else if (answers.Peek()(top))
        {
            answers.Dequeue();
            last = top;
            lastAnswer = DateTime.Now;
        }
        else
            last = null;
    }

    public bool Done => answers.Count == 0;

    static string text(Form f)
    {
        // When the form type has a private msgbox_text field, its value is added after the title.
        var msg = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return f.Text + (msg != null ? ": " + msg.GetValue(f) : "");
    }

    public void Dispose() => timer.Stop();

    public static IEnumerable<Control> All(Control c) =>
        c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

    // Presses the button with this text; waits while the form has none.
    public static Func<Form, bool> Click(string text) => f =>
    {
        var b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == text);
        if (b == null)
            return false;
        // Checked again when the click runs, because the form may have closed between the tick and
        // this callback.
        f.BeginInvoke((Action)(() => { if (!f.IsDisposed && f.Visible) b.PerformClick(); }));
        return true;
    };

    // Does something on the form, then presses the button.
    public static Func<Form, bool> Do(Action<Form> act, string button = null) => f =>
    {
        f.BeginInvoke(act, f);
        // act is queued before Click queues its press, so the form is changed before the button is
        // pressed.
        return button == null || Click(button)(f);
    };

    // Answers only a form of this kind (another may be on top a moment while forms close).
    public static Func<Form, bool> On<T>(Func<Form, bool> answer) where T : Form => f => f is T && answer(f);

    // Presses 進行 or OK on whatever is on top until the test's dialog closes (an event watched to its end).
    public static Func<Form, bool> Proceed => f =>
    {
        if (!Click("進行")(f))
            Click("OK")(f);
        return false;
    };

    // Double-clicks the first row of the list on the form that the test picks.
    public static Func<Form, bool> DoubleClick(Func<ListView, int, bool> pick) => f =>
    {
        // Needs a ListView on the form, since First throws otherwise.
        var list = All(f).OfType<ListView>().First();
        for (int i = 0; i < list.Items.Count; i++)
        {
            if (!pick(list, i))
                continue;
            list.SelectedIndices.Clear();
            list.Items[i].Selected = true;
            // ListView has no way to click twice, so its protected OnDoubleClick is called through
            // reflection.
            f.BeginInvoke((Action)(() => Raise(list, "OnDoubleClick", EventArgs.Empty)));
            return true;
        }
        return false;
    };

    // Calls a member that the form keeps to itself (its event handlers).
    public static object Raise(object o, string method, params object[] args) =>
        o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
            .Invoke(o, args);
}

// A test's own folder for the files it saves, removed after it.
public abstract class Scratch : IDisposable
{
    /// <summary>
    /// A new GUID per instance, so each test writes to its own folder.
    /// </summary>
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "kds-" + Guid.NewGuid().ToString("N"));

    protected Scratch()
    {
        // The working directory is reset to the test output folder before any file is touched.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        Directory.CreateDirectory(dir);
    }

    /// <summary>
    /// Recursive, so files the test saved are removed as well.
    /// </summary>
    public void Dispose() => Directory.Delete(dir, true);
}
