using UnityEngine;

// The start: it does what the Unity player does.
static class Program
{
	static void Main()
	{
		Player.Run(1f);
	}
}
