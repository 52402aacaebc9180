/*
 * Starts the host, then runs each console line as a command until input ends or a line reads
 * "quit". A malformed line prints "can't read" and the loop goes on.
 */
using System;

public static class Program
{
	public static void Main ()
	{
		Host.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Console.Write (Host.Command (line));
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("can't read: " + line);
			}
		}
	}
}
