/// <summary>
/// Starts the app with the example host, then reads one command a line from standard input until it
/// ends. Debug.Log lines are printed as they come.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine("> " + line);
            try
            {
                System.Console.Write(host.Execute(line));
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
