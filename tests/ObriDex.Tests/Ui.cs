using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program's forms in a test: calls their own members, pumps the message loop while the
/// program's workers run, and answers the modal dialogs and message boxes they open.
/// </summary>
internal sealed class Ui : IDisposable
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
    private readonly HashSet<Form> answered = new HashSet<Form>();

    /// <summary>The texts of the message boxes shown, in order.</summary>
    public readonly List<string> Messages = new List<string>();

    /// <summary>Every other modal dialog shown, in order.</summary>
    public readonly List<Form> Dialogs = new List<Form>();

    /// <summary>Fills in a modal dialog; the dialog is closed afterwards unless it closed itself.</summary>
    public Action<Form> Answer = delegate { };

    /// <summary>The button a message box is answered with.</summary>
    public DialogResult MessageAnswer = DialogResult.Yes;

    public Ui()
    {
        // The program's background workers have no completion handlers. Their end is posted to
        // the thread pool, so a worker is free again whichever thread a test runs on.
        WindowsFormsSynchronizationContext.AutoInstall = false;
        SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        timer.Tick += delegate { AnswerDialogs(); };
        timer.Start();
    }

    public static string Data(string name)
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "obridex-test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethods(Members).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    public static T Get<T>(object target, string name)
    {
        return (T)Field(target, name).GetValue(target);
    }

    public static void Set(object target, string name, object value)
    {
        Field(target, name).SetValue(target, value);
    }

    private static FieldInfo Field(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, Members);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    /// <summary>Runs the message loop until the condition holds.</summary>
    public void Pump(Func<bool> until, int seconds = 60)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!until())
        {
            if (DateTime.Now > end)
            {
                throw new TimeoutException("Gave up waiting; messages: " + string.Join(" | ", Messages));
            }
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>Runs the message loop for a while, so that posted work gets done.</summary>
    public void Wait(int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        Pump(() => DateTime.Now > end);
    }

    private void AnswerDialogs()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            if (!form.Modal || !answered.Add(form))
            {
                continue;
            }
            FieldInfo text = form.GetType().GetField("msgbox_text", Members);
            if (text != null)
            {
                Messages.Add((string)text.GetValue(form));
                form.BeginInvoke(new MethodInvoker(delegate { form.DialogResult = MessageAnswer; }));
                continue;
            }
            Dialogs.Add(form);
            form.BeginInvoke(new MethodInvoker(delegate
            {
                Answer(form);
                if (!form.IsDisposed && form.Visible)
                {
                    form.Close();
                }
            }));
        }
    }

    public void Dispose()
    {
        // Message boxes belong to the workers that show them: they close on those threads first.
        Pump(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().GetField("msgbox_text", Members) != null));
        timer.Dispose();
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            form.Dispose();
        }
    }
}
