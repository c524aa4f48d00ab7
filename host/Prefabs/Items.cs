// The items that killed enemies drop (item_list/<GameDataManager.ITEM_NAME[id]>), the HP bars that characters carry,
// and the "text" prefab (blank art).
using System;
using UnityEngine;

namespace Host
{
	public static class Items
	{
		/// <summary>
		/// Entry i pairs with ITEM_NAME[i], and only the first Classes.Length names get a prefab.
		/// </summary>
		static readonly Type[] Classes = { typeof(ItemStarController), typeof(ItemCoinController) };
		static readonly string[] Bars = { "hpbar_hero", "hpbar_enemy", "hpbar_gate", "hpbar_tree" };

		[Resources]
		static void Register()
		{
			for (int i = 0; i < Classes.Length; i++) {
				// These per-iteration locals give each builder lambda its own name and type.
				string name = GameDataManager.ITEM_NAME[i];
				Type type = Classes[i];
				Make.Prefab("item_list/" + name, () => {
					GameObject go = Make.Obj(name);
					Component c = go.AddComponent(type);
					tk2dSprite sprite = Make.Sprite("item", go, name);
					Make.Wire(c, "itemObj", sprite.gameObject);
					Make.Wire(c, "itemTrans", sprite.transform);
					// The renderer is wired only for classes that declare a meshRenderer field.
					if (Make.HasField(c, "meshRenderer")) Make.Wire(c, "meshRenderer", sprite.renderer);
					return go;
				});
			}
			// Each bar prefab is a lone sprite whose object name, prefab name and sprite name are
			// all the bar's name.
			foreach (string bar in Bars) Make.Prefab(bar, () => Make.Sprite(bar, null, bar).gameObject);
			Make.Prefab("text", () => Make.Text("text", null, "").gameObject);
		}
	}
}
