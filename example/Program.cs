using FendaLin.Basic;

// Runs a macro given on the command line (or a short default one) in the engine without an
// editor, printing what it prints, then evaluates an expression.
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        string macro = args.Length > 0 ? args[0] : "Sub Main\r\n  Debug.Print \"Hello from Basic\"\r\nEnd Sub\r\n";

        using (var basic = new BasicNoUIObj())
        {
            basic.DebugPrint += (sender, e) => Console.Write(e.Text);
            basic.ErrorAlert += (sender, e) => Console.Error.WriteLine("Error: " + basic.Error?.Text);

            basic.Initialize();
            basic.RunThis(macro);
            Console.WriteLine("1 + 2 * 3 = " + basic.Evaluate("1 + 2 * 3"));
        }
    }
}
