// The start: `dotnet run --project play`, then one command a line (hold N, wait N, click METHOD [INT], quit).
public static class Program
{
    public static void Main()
    {
        Host.Load();
        System.Console.WriteLine(Host.Screen());
        string line;
        while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
        {
            System.Console.WriteLine(Host.Run(line));
        }
    }
}
