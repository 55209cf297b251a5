// The Unity player's part: reads commands, one a line, until the end of input (see README).
using System;

string line;
while ((line = Console.ReadLine()) != null)
{
    Commands.Run(line);
}
