// The start's command line: runs the frames and reads one command a line from standard input:
// tap X Y, key NAME, type TEXT, drag X1 Y1 X2 Y2 N, tilt X Y Z, wait N, screen, quit. At the end
// of input it quits.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] aArgs)
	{
		// Commands reach the loop through this queue from the reader thread, so the frame loop
		// only polls it and never blocks on a console read.
		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null)
				commands.Add(line);
			// Once the queue is empty after this, IsCompleted turns true and the frame loop ends,
			// which is how end of input quits.
			commands.CompleteAdding();
		});
		// A background thread does not keep the process alive, so the program can end while
		// ReadLine is still waiting for input.
		reader.IsBackground = true;
		reader.Start();
		
		Host.Start();
		int waitFrames = 0;
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double nextFrame = 0;
		while(true)
		{
			// Frames keep running during a wait, but no command is taken: after "wait 3", three
			// more frames run before the next command is read.
			if(waitFrames > 0)
				waitFrames--;
			else
			{
				string command;
				// At most one command is taken per frame, and the frame runs even when no command
				// is waiting.
				if(commands.TryTake(out command))
				{
					if(!Run(command.Trim(), ref waitFrames))
						break;
				}
				else if(commands.IsCompleted)
					break;
			}
			
			PlayerLoop.RunFrame();
			
			// Each frame's due time is 1000/rate ms after the previous one, at 60 fps when
			// targetFrameRate is 0 or less (16.67 ms). A late frame gets no sleep, so frames run
			// back to back until the clock has caught up.
			nextFrame += 1000.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			double ahead = nextFrame - clock.Elapsed.TotalMilliseconds;
			if(ahead > 0)
				Thread.Sleep((int)ahead);
		}
		Debug.Log("Quit");
	}
	
	static bool Run(string aCommand, ref int aWaitFrames)
	{
		// The line splits into at most two parts, so type keeps the spaces inside its TEXT.
		string[] words = aCommand.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return true;
		string argument = words.Length > 1 ? words[1] : "";
		switch(words[0])
		{
			case "tap":
				string[] point = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Input.QueueTap(new Vector2(float.Parse(point[0]), float.Parse(point[1])));
				break;
			case "key":
				// The name matches a KeyCode member in any letter case.
				Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
				break;
			case "type":
				GUI.TypeText(argument);
				break;
			case "drag":
				string[] drag = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Input.QueueDrag(new Vector2(float.Parse(drag[0]), float.Parse(drag[1])), new Vector2(float.Parse(drag[2]), float.Parse(drag[3])), int.Parse(drag[4]));
				break;
			case "tilt":
				string[] tilt = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Input.acceleration = new Vector3(float.Parse(tilt[0]), float.Parse(tilt[1]), float.Parse(tilt[2]));
				break;
			case "wait":
				aWaitFrames = int.Parse(argument);
				break;
			case "screen":
				Console.WriteLine("screen of " + Application.loadedLevelName + ":");
				foreach(string line in UI.describeScreen())
					Console.WriteLine("  " + line);
				foreach(string line in GUI.shownFields)
					Console.WriteLine("  " + line);
				// The scene's active 3D text, other than the UI's own texts (under the UI object).
				foreach(GameObject textObject in GameObject.FindAllObjects())
				{
					TextMesh textMesh = textObject.GetComponent<TextMesh>();
					if(textMesh == null || !textObject.activeInHierarchy || string.IsNullOrEmpty(textMesh.text))
						continue;
					Transform textParent = textObject.transform;
					// The climb starts at the text's own object and goes to the root. Reaching
					// null means no object on the way has a UI component.
					while(textParent != null && textParent.GetComponent<UI>() == null)
						textParent = textParent.parent;
					if(textParent == null)
						Console.WriteLine("  3d text " + textObject.name + " \"" + textMesh.text.Replace("\n", "\\n") + "\"");
				}
				break;
			case "quit":
				// False ends the frame loop in Main.
				return false;
			default:
				Console.WriteLine("Unknown command: " + aCommand);
				break;
		}
		return true;
	}
}
