// The start: loads the kitchen level and reads one command a line until the input ends.
using System;

Kitchen.Open();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    Console.WriteLine(Kitchen.Command(line));
}
