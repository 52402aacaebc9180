using System;

public static class Program
{
	public static void Main ()
	{
		Host.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Console.Write (Host.Command (line));
	}
}
