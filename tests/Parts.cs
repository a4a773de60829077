using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Reaches the parts' private Main methods, fields and handlers, as the programs join them.
static class Parts
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static string RunMain(string assembly, string type, string input)
    {
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            MethodInfo main = Assembly.Load(assembly).GetType(type).GetMethod("Main", Any);
            main.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }
        return output.ToString();
    }

    public static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, Any).GetValue(form);
    }

    public static object Call(object target, string name, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    // Shows the form and clicks the button held in the named field, which takes the focus first.
    public static void Click(Form form, string button)
    {
        if (!form.Visible)
            form.Show();
        Field<Button>(form, button).Focus();
        Field<Button>(form, button).PerformClick();
        Application.DoEvents();
    }
}

static class Dialogs
{
    // Answers the next modal dialog that opens, such as a MessageBox, from inside its loop.
    public static void OnNext(Action<Form> answer)
    {
        var timer = new Timer { Interval = 50 };
        int ticks = 0;
        timer.Tick += delegate
        {
            if (++ticks > 200)
                timer.Stop();
            foreach (Form f in Application.OpenForms)
                if (f.Visible && f.Modal)
                {
                    timer.Stop();
                    answer(f);
                    return;
                }
        };
        timer.Start();
    }
}
