using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// One run of the built example (example/) as its own process, as a player starts it: a fresh data
// folder, the commands on standard input, the printed lines read back.
public sealed class Session
{
	public List<string> Lines { get; private set; }
	public List<List<string>> Screens { get; private set; }

	static readonly string ExampleDll = FindExample();

	// tests/bin/<configuration>/<framework>/ -> example/bin/<configuration>/<framework>/Example.dll
	static string FindExample()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string framework = dir.Name;
		string configuration = dir.Parent.Name;
		while (dir != null && !File.Exists(Path.Combine(dir.FullName, "example", "Example.csproj")))
			dir = dir.Parent;
		Assert.NotNull(dir);
		return Path.Combine(dir.FullName, "example", "bin", configuration, framework, "Example.dll");
	}

	// prefs: saved values written before the run, "key=int" a line. Fails on an error line or a
	// run that doesn't end by itself.
	public static Session Play(string commands, string prefs = null, string lang = "en_US.UTF-8")
	{
		string data = Directory.CreateTempSubdirectory("game-job-").FullName;
		try
		{
			if (prefs != null)
				File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), prefs);
			ProcessStartInfo start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				StandardInputEncoding = new UTF8Encoding(false),
				StandardOutputEncoding = Encoding.UTF8,
				UseShellExecute = false,
			};
			start.ArgumentList.Add(ExampleDll);
			start.ArgumentList.Add("--data");
			start.ArgumentList.Add(data);
			foreach (string key in start.Environment.Keys.Where(k => k.StartsWith("LC_")).ToList())
				start.Environment.Remove(key);
			start.Environment["LANG"] = lang;
			using Process process = Process.Start(start);
			var error = process.StandardError.ReadToEndAsync();
			var output = process.StandardOutput.ReadToEndAsync();
			process.StandardInput.Write(commands);
			process.StandardInput.Close();
			if (!process.WaitForExit(60000))
			{
				process.Kill();
				Assert.Fail("the example didn't end");
			}
			Session session = new Session();
			session.Lines = output.Result.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
			Assert.Equal("", error.Result);
			Assert.Equal(0, process.ExitCode);
			Assert.DoesNotContain(session.Lines, l => l.StartsWith("error:"));
			session.Screens = new List<List<string>>();
			foreach (string line in session.Lines)
			{
				if (line.StartsWith("scene "))
					session.Screens.Add(new List<string>());
				if (session.Screens.Count > 0 && (line.StartsWith("scene ") || line.StartsWith("ui ") || line.StartsWith("view ") || line.StartsWith("text ") || line.StartsWith("button ")))
					session.Screens[^1].Add(line);
			}
			return session;
		}
		finally
		{
			Directory.Delete(data, true);
		}
	}

	// The lines that start with the given text, e.g. "analytics: GameOver".
	public List<string> Events(string prefix)
	{
		return Lines.Where(l => l.StartsWith(prefix)).ToList();
	}
}
