// The start: plays the host's part for the game's scripts. Registers the scenes, loads scene 0 (the garage),
// then runs the commands read from standard input, one a line.
Scenes.Register();
Commands.Run("load 0");
string line;
while ((line = System.Console.ReadLine()) != null)
{
	Commands.Run(line);
}
