// The prefabs the game loads from Resources (all at the Resources root), with the components their callers use.
using System;
using System.Collections.Generic;
using System.Xml;
using DataType;
using UnityEngine;
using UnityEngine.UI;

internal static class Prefabs
{
	/// <summary>
	/// Passes one factory lambda per prefab path to Resources.AddPrefab. The paths it registers are
	/// Attr_1..Attr_5, p_ex_1..p_ex_5, one "c_" path per card type, one per material, trash_ per
	/// trash name, p_confetti, p_firework_0..p_firework_4, cloud1, one h_ path per house image, the
	/// two icons and Man_1.
	/// </summary>
	public static void Register()
	{
		for (int i = 1; i <= 5; i++)
		{
			// A C# for-loop variable is shared by every iteration, so lambdas capturing i would
			// all read 6 once the loop ends; this per-iteration copy keeps each factory's own
			// number.
			int attrType = i;
			Add("Attr_" + i, () =>
			{
				GameObject go = Tagged("Attr_" + attrType, typeof(SpriteRenderer), typeof(AttrCtrl));
				// Gives each attribute object its number 1..5, the same number as in its path.
				go.GetComponent<AttrCtrl>().attrType = attrType;
				return go;
			});
			Add("p_ex_" + i, () => Tagged("p_ex_" + attrType, typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(ActiveCtrl)));
		}

		Add("box", () =>
		{
			GameObject go = Tagged("box", typeof(SpriteRenderer), typeof(BoxCtrl));
			// BoxCtrl.StartLight plays the first ParticleSystem found with GetComponentInChildren,
			// and that is this "light" child.
			Kit.Child(go, "light", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
			return go;
		});
		Add("dust", () => Tagged("dust", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(DustCtrl)));

		foreach (CARD_TYPE card in Enum.GetValues(typeof(CARD_TYPE)))
		{
			if (card != CARD_TYPE.NONE)
			{
				// The path is the lower-cased enum name, so SUPER_WORM registers "c_super_worm";
				// NONE is skipped and gets no prefab.
				string name = "c_" + card.ToString().ToLower();
				Add(name, () => Tagged(name, typeof(SpriteRenderer), typeof(CardCtrl)));
			}
		}

		Material("mat_food", MATERIAL_TYPE.FOOD, false);
		Material("mat_wood", MATERIAL_TYPE.WOOD, false);
		Material("mat_stone", MATERIAL_TYPE.STONE, false);
		Material("mat_metal", MATERIAL_TYPE.METAL, false);
		Material("mat_fabric", MATERIAL_TYPE.FABRIC, false);
		Material("mat_brick", MATERIAL_TYPE.BRICK, false);
		Material("mat_bolt", MATERIAL_TYPE.BOLT, false);
		// mat_gold carries MATERIAL_TYPE.WOOD, and only its isGold flag sets it apart from
		// mat_wood.
		Material("mat_gold", MATERIAL_TYPE.WOOD, true);

		foreach (string trash in new[] { "poo", "boots", "can", "skull", "bottle", "trashbag" })
		{
			string name = "trash_" + trash;
			Add(name, () => Tagged(name, typeof(SpriteRenderer), typeof(TrashCtrl)));
		}

		Add("p_confetti", () => Effect("p_confetti"));
		// Registers five firework paths, p_firework_0 to p_firework_4.
		for (int i = 0; i < 5; i++)
		{
			string name = "p_firework_" + i;
			Add(name, () => Effect(name));
		}

		Add("cloud1", () => Make("cloud1", typeof(SpriteRenderer), typeof(CloudCtrl)));

		// The house paths come from the XML at registration time, one "h_<img>" per distinct img,
		// with the sprite on a child named "house".
		foreach (string img in HouseImages())
		{
			string name = "h_" + img;
			Add(name, () =>
			{
				GameObject go = Make(name);
				Kit.Child(go, "house", typeof(SpriteRenderer));
				return go;
			});
		}

		Add("Icon_constuction", () =>
		{
			GameObject go = Make("Icon_constuction", typeof(ConstructionCtrl));
			// ConstructionCtrl.StartTimer writes its countdown into the first Text it finds among
			// the children, so this icon needs one under it.
			Kit.Btn(go, "Button", "Text");
			return go;
		});
		Add("Icon_hungry", () =>
		{
			GameObject go = Make("Icon_hungry", typeof(IconHungryCtrl));
			Kit.Btn(go, "Button");
			return go;
		});

		Add("Man_1", () => Make("Man_1", typeof(SpriteRenderer)));
	}

	private static void Add(string path, Func<GameObject> make)
	{
		Resources.AddPrefab(path, make);
	}

	/// <summary>
	/// Adds the components in the given order; with no types it returns a bare named GameObject.
	/// </summary>
	private static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	// GetObj/GetAttr pool their objects by tag and tag them with the prefab path; the prefab carries the same tag.
	private static GameObject Tagged(string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.tag = name;
		return go;
	}

	private static void Material(string name, MATERIAL_TYPE type, bool isGold)
	{
		Add(name, () =>
		{
			GameObject go = Tagged(name, typeof(SpriteRenderer), typeof(MatCtrl));
			MatCtrl mat = go.GetComponent<MatCtrl>();
			mat.type = type;
			mat.isGold = isGold;
			return go;
		});
	}

	// Confetti and fireworks: ActiveCtrl on the root, the ParticleSystem in a child.
	private static GameObject Effect(string name)
	{
		GameObject go = Tagged(name, typeof(ActiveCtrl));
		Kit.Child(go, "particle", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
		return go;
	}

	// The house rows' img values, read from the same file XmlToBin builds hd.bin from (the prefabs exist before the data loads).
	private static string[] HouseImages()
	{
		XmlDocument doc = new XmlDocument();
		// With no resolver, external DTDs and entities are not fetched while the file loads.
		doc.XmlResolver = null;
		doc.Load("DataFiles/HouseData.xml");
		List<string> imgs = new List<string>();
		// doc["Info"] is the root element named Info; if it is missing this line throws a
		// NullReferenceException.
		foreach (XmlNode row in doc["Info"].ChildNodes)
		{
			XmlElement e = row as XmlElement;
			// The check skips non-element nodes such as comments and whitespace, and keeps each
			// img once, in the order first seen.
			if (e != null && !imgs.Contains(e.GetAttribute("img")))
			{
				imgs.Add(e.GetAttribute("img"));
			}
		}
		return imgs.ToArray();
	}
}
