// Save and load, the tables, and the library parts other code calls.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;
using static Kit;

/// <summary>
/// Drives the game through the shared Kit helpers and checks the data layer beneath the screens:
/// the encrypted saves and their backups, the export and import strings, value conversion with
/// defaults, the table import and its loading, XML reading and writing, resource lookup, the object
/// pool, the movers, and several UI list and drag parts. Game singletons such as Data, Info, Inven
/// and the TableMgr instance carry state between calls, so each test starts from Setup or ToMain,
/// and ToMain with a folder reads and writes that folder's saves. Application.dataPath is repointed
/// to a fresh folder before anything that writes files, and most tests end by checking that the
/// host recorded no exceptions.
/// </summary>
public class DataLibraryTests
{
	/// <summary>
	/// Spends one stat point through the level popup: open it, press the stat's button, close it. A
	/// fresh save holds one point and every stat starts at 1, so one call takes the chosen stat
	/// from 1 to 2. The waits give the popup time to appear and to close.
	/// </summary>
	static void SpendPoint(string stat)
	{
		Assert.True(Game.Click("btnLevel"));
		Game.Frames(2);
		Assert.True(Game.Click(stat));
		Assert.True(Game.Click("UIStatPopupDlg(Clone)/btnClose"));
		Game.Frames(2);
	}

	[Fact]
	public void SavedGameIsThereOnTheNextStartAndTheExportRestoresIt()
	{
		// A new empty folder each time keeps saves from other runs out of this one.
		string dir = NewDir();
		ToMain(dir);
		Assert.Empty(Directory.GetFiles(dir));	// nothing written before a save
		Assert.Equal("100", Game.TextOf("textGold"));
		SpendPoint("btnStat_hp");
		Assert.True(Game.Click("UIMainDlg/btnShop"));
		Assert.True(Game.Click("btnBuilder"));
		Game.Frames(2);
		Assert.True(Game.Click("builderList0/btnClick"));
		Assert.True(Game.Click("slotlist0/btnClick"));	// a wood plot for 10 gold
		Game.Frames(2);
		// Gold, inventory and builder data are each written twice, plain name and _1; the plain
		// word "version" is absent from all six files, which is how the test sees that none of
		// them holds readable text.
		foreach (string f in new[] { "gamedata", "invenData1", "builderData" })	// both copies, encrypted
			foreach (string file in new[] { f, f + "_1" })
				Assert.DoesNotContain("version", File.ReadAllText(Path.Combine(dir, file + ".bytes")));
		// The gold is held mixed with a key, not as written.
		object gold = typeof(GameDataManagement).GetField("m_gold", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Data);
		// 100 starting gold less 10 for the plot is 90, and no private field of the gold holder
		// may contain 90 as it stands.
		Assert.DoesNotContain(90L, gold.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(gold)));
		Assert.Empty(UnityHost.Exceptions);

		// Same folder, so the new start reads what the first one saved: 90 gold, hp 2, the wood
		// plot, and item 100 in equip slot 1.
		ToMain(dir);	// the next start
		Assert.Equal("90", Game.TextOf("textGold"));
		Assert.True(Game.Click("btnLevel"));
		Game.Frames(2);
		Assert.Equal("2", Game.TextOf("textStat_hp"));
		Assert.Equal(eBUILDER_TYPE.wood, Info.builderData.GetItem(0).type);
		Assert.Equal(100, (int)Inven.GetEquip_invenData(1).itemIdx);

		// The export never shows the word gold, yet importing it brings back 90, so the gold
		// travels in it in some other form.
		string export = Info.GetData();
		Assert.DoesNotContain("gold", export);
		// With no folder this is a fresh start, so hp is back to its default of 1 before the
		// import.
		ToMain();
		Assert.Equal(1L, Data.getHp);
		Info.SetData(export);
		Assert.Equal(90L, Data.getGold);
		Assert.Equal(2L, Data.getHp);
		Assert.Equal(eBUILDER_TYPE.wood, Info.builderData.GetItem(0).type);
		Assert.Equal(1, (int)Inven.GetEquip_invenData(0).itemIdx);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void DamagedSaveFallsBackToTheBackupThenTheDefaultsAndBadValuesToDefaults()
	{
		string dir = NewDir();
		ToMain(dir);
		SpendPoint("btnStat_attack");
		// Only the main copy is damaged; the next start still gets attack 2, read from the _1
		// copy.
		File.WriteAllText(Path.Combine(dir, "gamedata.bytes"), "damaged");
		ToMain(dir);
		Assert.Equal(2L, Data.getAttack);	// from the backup
		// With the backup damaged and the main file gone, neither copy can be read and every value
		// falls back to its default.
		File.WriteAllText(Path.Combine(dir, "gamedata_1.bytes"), "damaged");
		File.Delete(Path.Combine(dir, "gamedata.bytes"));
		ToMain(dir);
		Assert.Equal(1L, Data.getAttack);
		Assert.Equal(100L, Data.getGold);
		Assert.Equal(5L, Data.getCash);

		// Converter: numbers from strings, the default for a missing key or a value that does not convert; enums by name.
		Data.SetData(new Dictionary<string, object> { ["gold"] = "250", ["cash"] = "lots", ["exp"] = 30L, ["stat_hp"] = null });
		Assert.Equal(250L, Data.getGold);
		Assert.Equal(5L, Data.getCash);
		Assert.Equal(3, Data.getLevel);	// 30 exp: 10 for level 2, 20 more for 3
		// A null value converts to nothing, so hp keeps its default of 1.
		Assert.Equal(1L, Data.getHp);
		// The count arrives as the string "2" and gives two items; "STONE" matches stone although
		// its case differs, an unknown state falls back to start, and an empty type gives none.
		Info.builderData.SetData(new Dictionary<string, object> { ["count"] = "2", ["inven_type_0"] = "STONE", ["inven_state_0"] = "nonsense", ["inven_type_1"] = "" });
		Assert.Equal(eBUILDER_TYPE.stone, Info.builderData.GetItem(0).type);
		Assert.Equal(eBUILDER_STATE.start, Info.builderData.GetItem(0).state);
		Assert.Equal(eBUILDER_TYPE.none, Info.builderData.GetItem(1).type);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void ImportRemakesThePackedTablesThatLoadReads()
	{
		Setup();
		// The spreadsheet is copied into a new root and dataPath points at root/Assets, so the
		// import writes its tables under that folder.
		string root = NewDir(), table = Path.Combine(Game.RepoRoot, "Assets", "Resources", "Table");
		File.Copy(Path.Combine(Game.RepoRoot, "data.xls"), Path.Combine(root, "data.xls"));
		Directory.CreateDirectory(Path.Combine(root, "Assets"));
		Application.dataPath = Path.Combine(root, "Assets");
		TableImporter.Import();
		string made = Path.Combine(root, "Assets", "Resources", "Table");
		// The import must yield the same file names as the checked-in tables, each identical byte
		// for byte.
		string[] names = Directory.GetFiles(table).Select(Path.GetFileName).OrderBy(n => n).ToArray();
		Assert.Equal(names, Directory.GetFiles(made).Select(Path.GetFileName).OrderBy(n => n).ToArray());
		foreach (string n in names)
			Assert.Equal(File.ReadAllBytes(Path.Combine(table, n)), File.ReadAllBytes(Path.Combine(made, n)));

		TableMgr tables = XcSingleton<TableMgr>.Instance;
		// After loading, English string 1008 reads "OK", item 100 is equipment and stage 1 exists.
		tables.Load();
		tables.stringTable.SetCurLanguageType(SystemLanguage.English);
		Assert.Equal("OK", tables.stringTable.GetText(1008));
		Assert.Equal(eITEM_TYPE.equip, tables.itemTable.GetRecord(100).type);
		Assert.NotNull(tables.stageTable.GetRecord(1));
	}

	[Fact]
	public void SheetsMatchByNameIgnoringCaseAndStringsFollowTheLanguage()
	{
		Setup();
		TableMgr tables = XcSingleton<TableMgr>.Instance;
		tables.CheckLoad();
		// The five table objects from before, so the next check can show that none of them was
		// replaced.
		var before = new object[] { tables.stringTable, tables.itemTable, tables.stageTable, tables.etcTable, tables.itemShopTable };
		var rows = new List<Dictionary<string, string>> {
			new Dictionary<string, string> { ["index"] = "7", ["strText_kor"] = "k", ["strText_eng"] = "e", ["strText_jap"] = "j", ["strText_cha"] = "c" },
			new Dictionary<string, string> { ["index"] = "7", ["strText_eng"] = "second" },
		};
		// No table is named "Notes", so this sheet is ignored and all five tables stay the same
		// objects.
		tables.Load_xls("Notes", rows);
		Assert.Equal(before, new object[] { tables.stringTable, tables.itemTable, tables.stageTable, tables.etcTable, tables.itemShopTable });
		// "STRINGTABLE" still finds the string table despite its case, and that table is rebuilt
		// as a new object holding only these two rows.
		tables.Load_xls("STRINGTABLE", rows);
		StringTable s = tables.stringTable;
		Assert.NotSame(before[0], s);
		// German has no column of its own and reads the English text.
		var expected = new Dictionary<SystemLanguage, string> {
			[SystemLanguage.Korean] = "k", [SystemLanguage.English] = "e", [SystemLanguage.Japanese] = "j",
			[SystemLanguage.Chinese] = "c", [SystemLanguage.German] = "e",
		};
		foreach (var pair in expected)
		{
			s.SetCurLanguageType(pair.Key);
			Assert.Equal(pair.Value, s.GetText(7));	// the first row of an index wins
		}
		// 1008 is not among the new rows, so GetText answers with a not-found message.
		Assert.StartsWith("con't find", s.GetText(1008));
	}

	/// <summary>
	/// An XmlAccess subclass that writes one root with one item carrying two attributes and five
	/// child elements, and keeps whatever node list the read hands it.
	/// </summary>
	class Doc : XmlAccess
	{
		public XmlNodeList nodes;
		protected override void ReadXmlData(XmlNodeList _nodes) { nodes = _nodes; }
		protected override void WriteXmlData(XmlWriter w)
		{
			w.WriteStartElement("root");
			w.WriteStartElement("item");
			w.WriteAttributeString("axis", "vertical");
			w.WriteAttributeString("scale", "0.5");
			// "bad" holds text that is not a number, for the failed parse below.
			foreach (var (name, value) in new[] { ("n", "5"), ("f", "1.5"), ("b", "true"), ("s", "hi"), ("bad", "x") })
				w.WriteElementString(name, value);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}

	[Fact]
	public void XmlIsWrittenUnderResourcesAndParsedByType()
	{
		Setup();
		// The write goes under dataPath/Resources, so that folder has to exist first.
		Application.dataPath = NewDir();
		Directory.CreateDirectory(Application.dataPath + "/Resources");
		Doc doc = new Doc();
		Assert.True(doc.WriteXml("doc"));
		Assert.True(File.Exists(Application.dataPath + "/Resources/doc.xml"));
		Assert.True(doc.ReadXml("doc"));
		XmlNode item = doc.nodes[0];
		// bad and missing start at 9, so the 0 they hold afterwards shows that a failed or missing
		// parse writes 0 and does not keep the old value.
		int n = 0, bad = 9, missing = 9; float f = 0, scale = 0; bool b = false; string s = null;
		RectTransform.Axis axis = RectTransform.Axis.Horizontal;
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// a comma-decimal locale reads the same data
		try
		{
			XmlUtil.ParserXmlData(ref n, item, "n");
			XmlUtil.ParserXmlData(ref f, item, "f");
			XmlUtil.ParserXmlData(ref b, item, "b");
			XmlUtil.ParserXmlData(ref s, item, "s");
			XmlUtil.ParserXmlData(ref bad, item, "bad");
			XmlUtil.ParserXmlData(ref missing, item, "none");
			XmlUtil.ParserXmlAttribute(ref axis, (XmlElement)item, "axis");
			XmlUtil.ParserXmlAttribute(ref scale, (XmlElement)item, "scale");
		}
		finally
		{
			// The culture is put back even if a parse throws, so later tests do not run under
			// de-DE.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal((5, 1.5f, true, "hi", 0, 0, RectTransform.Axis.Vertical, 0.5f), (n, f, b, s, bad, missing, axis, scale));
		Assert.Equal(5, XmlUtil.GetNodeList(doc.nodes[0].ParentNode, "item").Count);

		// Both an unclosed document and a file that does not exist make ReadXml return false.
		File.WriteAllText(Application.dataPath + "/Resources/broken.xml", "<root><item>");
		Assert.False(doc.ReadXml("broken"));
		Assert.False(doc.ReadXml("none"));
	}

	[Fact]
	public void ResourcesAttachFindToggleAndPoolObjects()
	{
		Setup();
		Game.Frames(2);
		Transform parent = new GameObject("parent").transform;
		// The parent sits at x 5, so the child's world position below shows it was attached.
		parent.localPosition = new Vector3(5, 0, 0);
		// Without a parent, or with an empty path, nothing is created and null comes back.
		Assert.Null(ResUtil.CreateGameObject("UI/LoadingImg", null));
		Assert.Null(ResUtil.LoadGameObject(""));
		Assert.NotNull(ResUtil.LoadTextAsset("Table/StringTable"));
		GameObject img = ResUtil.CreateGameObject("UI/LoadingImg", parent);
		Assert.Same(parent, img.transform.parent);
		Assert.Equal(new Vector3(5, 0, 0), img.transform.position);
		Game.Wait(0.5f);
		Assert.Equal(50f, img.transform.rotation.eulerAngles.z, 0);	// the loading image spins 100 degrees a second

		// A path under Assets/Resources reduces to the lowercased part after Resources joined with
		// the name; any other folder gives only the name.
		Assert.Equal("ui/icons/a", ResUtil.GetEditSelectResPath("Assets/Resources/UI/Icons", "a"));
		Assert.Equal("a", ResUtil.GetEditSelectResPath("Assets/UI", "a"));
		Transform deep = new GameObject("deep").transform;
		deep.SetParent(img.transform);
		// deep is a grandchild of parent, so the search goes below the direct children.
		Assert.Same(deep, ResUtil.FindTransformByName(parent, "deep"));
		Assert.Null(ResUtil.FindTransformByName(parent, "none"));
		ResUtil.SetChildActive(parent, false);
		Assert.False(img.activeSelf);
		// The destroy takes effect at the end of the frame, so one frame passes before the child
		// count is checked.
		ResUtil.DestoryChild(parent);
		Game.Frames(1);
		Assert.Equal(0, parent.childCount);

		// The pool hands back a dead object, at the new spot, before it loads another.
		ObjectManager pool = XcSingleton<ObjectManager>.Instance;
		ObjectBase a = pool.GetObject("UI/LoadingImg", Vector3.zero);
		ObjectBase b = pool.GetObject("UI/LoadingImg", Vector3.zero);
		Assert.NotSame(a, b);
		b.Death();
		Assert.False(b.gameObject.activeSelf);
		// A dead object of that path now exists, ready to be handed out again.
		Assert.True(pool.IsExistToDie("UI/LoadingImg"));
		ObjectBase c = pool.GetObject("UI/LoadingImg", new Vector3(1, 2, 3));
		Assert.Same(b, c);
		Assert.True(c.isLife && c.gameObject.activeSelf);
		Assert.Equal(new Vector3(1, 2, 3), c.transform.position);
		// A path with no resource gives null, not a pooled object.
		Assert.Null(pool.GetObject("UI/None", Vector3.zero));
		Assert.Empty(UnityHost.Exceptions);
	}

	/// <summary>
	/// Fills the mover's path list directly with the given points, so the nav mover walks a fixed
	/// route.
	/// </summary>
	class PathMover : TargetNavPathMover
	{
		public PathMover(params Vector3[] points) { m_path = points.ToList(); }
	}

	/// <summary>
	/// Steps the mover once per frame until it stops or the frames run out, and records its
	/// position after each step. The frame is advanced before Update so every step has frame time
	/// to move by.
	/// </summary>
	static List<Vector3> Run(Mover m, int frames)
	{
		var seen = new List<Vector3>();
		for (int i = 0; i < frames && !m.isStop; ++i)
		{
			Game.Frames(1);
			m.Update();
			seen.Add(m.getPos);
		}
		return seen;
	}

	[Fact]
	public void MoversFollowTheirPaths()
	{
		Setup();
		Game.Frames(1);
		// At speed 3, ending at z 3 means the 30 frames add up to one second, and the target at 10
		// is not yet reached.
		DirectionMover dir = new DirectionMover();
		dir.SetOrgMoveSpeed(3f);
		dir.SetTarget(new Vector3(0, 0, 10));
		dir.Start();
		Run(dir, 30);
		Assert.Equal(3f, dir.getPos.z, 3);

		// The curve passes the ten Bézier points, the arc one unit above the middle, and stops on the target.
		TargetCurveMover curve = new TargetCurveMover();
		curve.SetPos(Vector3.zero);
		curve.SetTarget(new Vector3(10, 0, 0));
		curve.SetOrgMoveSpeed(6f);
		curve.Start();
		List<Vector3> seen = Run(curve, 300);
		Assert.True(curve.isStop);
		Assert.Equal(new Vector3(10, 0, 0), curve.getPos);
		for (int i = 1; i <= 10; ++i)
			Assert.Contains(MathUtil.GetBezier3(Vector3.zero, new Vector3(5, 2, 0), new Vector3(10, 0, 0), i * 0.1f), seen);
		// The control point (5,2,0) sits 2 up, and a quadratic curve peaks at t 0.5 with 0.25·0 +
		// 0.5·2 + 0.25·0 = 1.
		Assert.Equal(1f, seen.Max(p => p.y), 3);
		curve.SetTarget(new Vector3(20, 0, 0));	// a new curve from where the last one ended
		curve.Start();
		Run(curve, 300);
		Assert.Equal(new Vector3(20, 0, 0), curve.getPos);

		// Two waypoints; the target set below is zero, yet the mover follows the path and ends on
		// its last point.
		PathMover nav = new PathMover(new Vector3(1, 0, 0), new Vector3(1, 0, 1));
		nav.SetTarget(Vector3.zero);
		nav.SetOrgMoveSpeed(3f);
		nav.Start();
		seen = Run(nav, 300);
		Assert.Contains(new Vector3(1, 0, 0), seen);
		Assert.Equal(new Vector3(1, 0, 1), nav.getPos);
		Assert.True(nav.isStop);
		nav.SetPos(Vector3.zero);	// the path again, from its start
		nav.SetTarget(Vector3.zero);
		nav.Start();
		Run(nav, 300);
		Assert.Equal(new Vector3(1, 0, 1), nav.getPos);

		// Only the flat direction counts, so facing (5,3,0) from the origin is a 90 degree turn
		// about y.
		Assert.Equal(90f, Mover.GetLookRotateY(Vector3.zero, new Vector3(5, 3, 0)).eulerAngles.y, 2);
		// Half of the turn from identity toward +x is 45 degrees, with no tilt about x or z.
		Quaternion half = Mover.GetRotateY(Quaternion.identity, Vector3.right, 0.5f);
		Assert.Equal(45f, half.eulerAngles.y, 2);
		Assert.Equal(0f, half.eulerAngles.x + half.eulerAngles.z, 2);
		// A zero direction leaves the rotation unchanged.
		Assert.Equal(half, Mover.GetRotateY(half, Vector3.zero, 0.5f));
	}

	[Fact]
	public void UiPartsTabsTextsListsCoolTimeAndDrag()
	{
		ToMain();
		Assert.True(Game.Click("battlelDlg/btnOption"));
		Game.Frames(2);
		UITabMenuDlg tabs = Game.Get<UITabMenuDlg>("tabMenu");
		// The option panel opens with the middle one of its three tabs on.
		Assert.Equal(new[] { false, true, false }, tabs.toggle_list.Select(t => t.isOn));

		for (int i = 0; i < 3; ++i)
			Inven.SetItem(2, 1, 1);
		Assert.True(Game.Click("UIMainDlg/btnWork"));	// the shop: 8 rows of 100; the inventory: two rows, held at 500
		Game.Frames(2);
		UIItemShopList shop = Game.Get<UIItemShopList>("shopDlg/invenList");
		// The list is 100 wide per row and its centre sits at half that width.
		Assert.Equal(100f * shop.m_itemList.Count, shop.listRectTras.sizeDelta.x);
		Assert.Equal(shop.listRectTras.sizeDelta.x * 0.5f, shop.listRectTras.localPosition.x);
		UIInvenListDlg inven = Game.Get<UIInvenListDlg>("shopDlg/invelListDlg");
		Assert.Equal(500f, inven.listRectTras.sizeDelta.x);
		// Along x, each slot or row sits one width right of the one before, from the attach point at the left.
		foreach (UIList list in new UIList[] { shop, inven })
			Assert.Equal(list.m_itemList.Select((s, i) => list.width * i), list.m_itemList.Select(s => s.transform.localPosition.x));
		Assert.Equal(2, inven.m_itemList.Count);

		UICoolTime cool = Game.Get<UICoolTime>("cooltime");
		// One second of cool time is half gone after 0.5 seconds and ended after 1.1.
		Assert.False(cool.isCooltimeActive);
		cool.SetCoolTimeValue(1f);
		Game.Wait(0.5f);
		Assert.Equal(0.5f, cool.getCoolTimeValue, 2);
		Game.Wait(0.6f);
		Assert.False(cool.isCooltimeActive);

		Assert.True(Game.Click("UIMainDlg/btnGold"));
		Game.Frames(2);
		// The gold button opens the top-up dialog, and the cash toggle's label reads string 28.
		Assert.Equal(Str(28), Game.TextOf("toggleCash/label/textDest"));

		Assert.True(Game.Click("UIMainDlg/btnShop"));
		Assert.True(Game.Click("btnBuilder"));
		Game.Frames(2);
		Transform field = Game.Find("UIBuilderDlg").transform;
		Vector3 from = field.localPosition;
		// Dragging the builder dialog moves it by the same 40 and -10.
		Assert.True(Game.Drag("UIBuilderDlg", 40, -10));
		Game.Wait(0.1f);
		Assert.Equal(from + new Vector3(40, -10, 0), field.localPosition);

		// With a target set, the drag moves the target and not the handle.
		uTools.uDragObject handle = new GameObject("handle").AddComponent<uTools.uDragObject>();
		handle.target = new GameObject("moved").GetComponent<RectTransform>();
		handle.OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { delta = new Vector2(5, 5) });
		Game.Wait(0.1f);
		Assert.Equal(new Vector3(5, 5, 0), handle.target.localPosition);
		// The handle itself stays where it was.
		Assert.Equal(Vector3.zero, handle.transform.localPosition);
		Assert.Empty(UnityHost.Exceptions);
	}
}
