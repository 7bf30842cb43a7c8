// The helpers the test files share: a fresh game saving to a new temp folder (deleted when the test ends), the
// way from the intro to the main scene, checked clicks, what is shown, the string table's and the message box's
// texts, and the game's data, live and as saved.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using Xunit.Sdk;

[assembly: Kit.DeleteDirs]

static class Kit
{
	static readonly List<string> s_dirs = new List<string>();

	public static GameInfoMgr Info => XcSingleton<GameInfoMgr>.Instance;
	public static GameDataManagement Data => Info.gameData;
	public static InvenManagement Inven => Info.invenData;
	public static string Str(int index) => XcSingleton<TableMgr>.Instance.stringTable.GetText(index);
	public static string MsgText => Game.TextOf("MsgBox(Clone)/text");
	public static bool Shown(string name) => Game.Find(name)?.activeInHierarchy ?? false;
	/// <summary>The game's data or plots as read back from the save folder.</summary>
	public static T Saved<T>() where T : InfoManagement, new() { T t = new T(); t.Load(); return t; }

	/// <summary>A new empty folder under the temp folder, deleted when the test ends.</summary>
	public static string NewDir()
	{
		string dir = Directory.CreateTempSubdirectory("game-test").FullName;
		s_dirs.Add(dir);
		return dir;
	}

	/// <summary>Game.Setup saving to the folder (a new one when none); returns it.</summary>
	public static string Setup(string dir = null)
	{
		dir = dir ?? NewDir();
		Game.Setup(dir);
		return dir;
	}

	/// <summary>From the intro to the lobby (MainScene).</summary>
	public static void ToLobby()
	{
		Game.Frames(2);
		Click("UIIntroDlg/btnStart");
	}

	/// <summary>Setup, then to the main scene; returns the save folder.</summary>
	public static string ToMain(string dir = null)
	{
		dir = Setup(dir);
		ToLobby();
		return dir;
	}

	public static void Click(string name)
	{
		Assert.True(Game.Click(name), name);
		Game.Frames(2);
	}

	public sealed class DeleteDirs : BeforeAfterTestAttribute
	{
		public override void After(MethodInfo test)
		{
			s_dirs.ForEach(d => Directory.Delete(d, true));
			s_dirs.Clear();
		}
	}
}
