// The host's scene builder: a component with its serialized references filled as a scene file holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds an object with a component; every serialized reference field (public, of a
/// GameObject or Component type, or an array/list of them) gets a child named after the field (array
/// elements: name + index) carrying that type, and project components are built the same way in turn.
/// Fields are keyed "Type.field" (the component's type, else the declaring type).
/// </summary>
public static class Builder
{
	// Array sizes (an array not named here is empty).
	static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> {
		["UIShowStat.books"] = 3, ["UIMakeDlg.equipList"] = 5, ["UIMakeDlg.btnBook"] = 5, ["UIQuickSlotDlg.equipList"] = 3,
		["UIInvenSlotGroup.invenSlotList"] = 3, ["UIMakePopup.buttonEffect"] = 2, ["UIGoldShopDlg.slotList"] = 4,
		["UICashShopDlg.slotList"] = 1, ["UITabMenuDlg.toggle_list"] = 3, ["UICombineDlg.slotList"] = 3,
		["UIReadyDlg.image"] = 2, ["UIBuilderDlg.builderList"] = 4, ["UIBuilderPopup.slotlist"] = 3,
	};

	// Fields the code sets itself, or that the scene points elsewhere (set by the scene's code): no child.
	static readonly HashSet<string> Skip = new HashSet<string> {
		"UIMakeDlg.m_selectInvenSlot", "UIMakePopup.m_selectInvenSlot", "UIShopDlg.m_selectSlot", "UIShopDlg.m_select",
		"UIBuilderPopup.select", "UIBuilderHousePopup.builderdata", "UIEntityInfo.entity", "UIPanelEntity.m_entityBase",
		"UIList.m_itemList", "uDragObject.target", "UIPlayDlg.player", "UIPlayDlg.enemy", "UIPanelMgr.damage",
	};

	// Value fields as the scene holds them.
	static readonly Dictionary<string, object> Values = new Dictionary<string, object> {
		["UIInvenListDlg.createSlotName"] = "UI/UIInvenSlotGroup", ["UIItemShopList.createSlotName"] = "UI/UIItemShopSlot",
	};

	// Field objects that sit under another field's object of the same component.
	static readonly Dictionary<string, string> Under = new Dictionary<string, string> {
		["UIInvenSlot.icon"] = "chiled", ["UIInvenSlot.itemCount"] = "chiled", ["UIInvenSlot.btnEvent"] = "chiled",
		["UIItemShopSlot.icon"] = "chiled", ["UIItemShopSlot.imagCostType"] = "chiled", ["UIItemShopSlot.cost"] = "chiled",
		["UIInvenSlotGroup.textNeedCost"] = "btnLock", ["UIBuilderPopup.slotlist"] = "madeParent",
		["UIShowStat.textAttack"] = "statParent", ["UIShowStat.textDefence"] = "statParent", ["UIShowStat.textHp"] = "statParent",
		["UIShowTalk.textText"] = "attachParent", ["UITalkDlg.textText"] = "attachParent",
		["UIResultDlg.reward_type"] = "reward_parent", ["UIResultDlg.textReward"] = "reward_parent", ["UIResultDlg.textExp"] = "expParent",
		["UIRandomPlayDlg.btnHpUp"] = "hpParent", ["UIRandomPlayDlg.textHplevel"] = "hpParent", ["UIRandomPlayDlg.textHpNeedgold"] = "hpParent",
	};

	// Field objects the scene holds hidden.
	static readonly HashSet<string> Off = new HashSet<string> {
		"UIRandomPlayDlg.hpParent", "UIInvenSlot.chiled", "UIInvenSlot.selectImage", "UIInvenSlot.imageUseing",
		"UIItemShopSlot.selectImage", "UIInvenListDlg.selectImage", "UIItemShopList.selectImage",
	};

	// Components an object of this type (or a subclass) carries besides it.
	static readonly Dictionary<Type, Type[]> With = new Dictionary<Type, Type[]> {
		[typeof(Entity)] = new[] { typeof(Animator), typeof(EQ_Manager_Chibi) },
	};

	// Values the scene holds on a built object's parts.
	static readonly Dictionary<Type, Action<Component>> Set = new Dictionary<Type, Action<Component>> {
		[typeof(UICoolTime)] = c => ((UICoolTime)c).imgCooltime.fillAmount = 0f,	// nothing is cooling down
	};

	public static T Build<T>(Transform parent, string name = null) where T : Component
	{
		return (T)Build(typeof(T), parent, name ?? typeof(T).Name);
	}

	public static Component Build(Type type, Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		if (null != parent)
			go.transform.SetParent(parent, false);
		Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
		foreach (var pair in With)
			if (pair.Key.IsAssignableFrom(type))
				foreach (Type extra in pair.Value)
					Fill(go.AddComponent(extra));
		Fill(c);
		if (Set.TryGetValue(type, out var set))
			set(c);
		return c;
	}

	static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

	static object Make(Type t, Transform parent, string name)
	{
		Component c = Build(t == typeof(GameObject) ? typeof(Transform) : t, parent, name);
		return t == typeof(GameObject) ? (object)c.gameObject : c;
	}

	static GameObject ObjectOf(object o) { return o as GameObject ?? (o as Component)?.gameObject; }

	static void Fill(Component c)
	{
		if (c.GetType().Assembly != typeof(Entity).Assembly)
			return;
		var built = new Dictionary<string, List<GameObject>>();
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute)))
					continue;
				string key = c.GetType().Name + "." + f.Name, baseKey = t.Name + "." + f.Name;
				if (Skip.Contains(key) || Skip.Contains(baseKey))
					continue;
				if (Values.TryGetValue(key, out object v) || Values.TryGetValue(baseKey, out v))
				{
					f.SetValue(c, v);
					continue;
				}
				Type ft = f.FieldType;
				Type elem = ft.IsArray ? ft.GetElementType()
					: ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				var objs = new List<GameObject>();
				if (null != elem && IsRef(elem))
				{
					Sizes.TryGetValue(key, out int n);
					if (0 == n) Sizes.TryGetValue(baseKey, out n);
					IList list = ft.IsArray ? Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(ft);
					for (int i = 0; i < n; ++i)
					{
						object o = Make(elem, c.transform, f.Name + i);
						objs.Add(ObjectOf(o));
						if (ft.IsArray) list[i] = o; else list.Add(o);
					}
					f.SetValue(c, list);
				}
				else if (IsRef(ft))
				{
					object o = Make(ft, c.transform, f.Name);
					objs.Add(ObjectOf(o));
					f.SetValue(c, o);
				}
				if (Off.Contains(key))
					objs.ForEach(o => o.SetActive(false));
				built[f.Name] = objs;
			}
		foreach (var pair in built)
			if (Under.TryGetValue(c.GetType().Name + "." + pair.Key, out string parent) && built.TryGetValue(parent, out var p) && 0 < p.Count)
				pair.Value.ForEach(o => o.transform.SetParent(p[0].transform, false));
	}
}
