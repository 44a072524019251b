using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save store over PlayerPrefs. Each value is kept as text, scrambled with its key's pair
/// (a, b) and written in base 64; a load must use the pair of the save. A missing key reads 0.
/// </summary>
public static class Base64 {
	public static string AppID = "entolh";

	// Pairs of the values that only this class reads and writes.
	const int GoldA = 21, GoldB = 9, CrystalA = 17, CrystalB = 33, StoreA = 3, StoreB = 11;

	static byte[] scramble (byte[] bytes, int a, int b) {
		for (int i = 0; i < bytes.Length; i++)
			bytes [i] ^= (byte)(a * (i + 1) + b);
		return bytes;
	}

	static string encode (string s, int a, int b) {
		return Convert.ToBase64String (scramble (Encoding.UTF8.GetBytes (s), a, b));
	}

	static string decode (string s, int a, int b) {
		byte[] bytes;
		try { bytes = Convert.FromBase64String (s); }
		catch (FormatException) { return string.Empty; }
		return Encoding.UTF8.GetString (scramble (bytes, a, b));
	}

	public static void saveEncrypted (string key, int value, int a, int b) {
		saveEncrypted (key, value.ToString (), a, b);
	}

	public static void saveEncrypted (string key, string value, int a, int b) {
		PlayerPrefs.SetString (key, encode (value, a, b));
	}

	public static string DecryptedToString (string key, int a, int b) {
		return decode (PlayerPrefs.GetString (key), a, b);
	}

	public static int loadDecrypted (string key, int a, int b) {
		int value;
		return int.TryParse (DecryptedToString (key, a, b), out value) ? value : 0;
	}

	public static string Md5Sum (string s) {
		byte[] hash = MD5.Create ().ComputeHash (Encoding.UTF8.GetBytes (s));
		StringBuilder sb = new StringBuilder ();
		foreach (byte h in hash)
			sb.Append (h.ToString ("x2"));
		return sb.ToString ();
	}

	#region currencies
	public static void initCurrency (int gold, int crystal) {
		if (!PlayerPrefs.HasKey ("GOLD")) writeGold (gold);
		if (!PlayerPrefs.HasKey ("CRYSTAL")) saveEncrypted ("CRYSTAL", crystal, CrystalA, CrystalB);
	}

	/// <summary>
	/// -1 returns the balance; an amount more than the balance returns -2 and takes nothing;
	/// otherwise the amount is taken and saved, and -1 is returned.
	/// </summary>
	public static int consumeGold (int v) {
		return consume ("GOLD", v, GoldA, GoldB);
	}

	public static int consumeCrystal (int v) {
		return consume ("CRYSTAL", v, CrystalA, CrystalB);
	}

	static int consume (string key, int v, int a, int b) {
		int balance = loadDecrypted (key, a, b);
		if (v == -1) return balance;
		if (balance < v) return -2;
		saveEncrypted (key, balance - v, a, b);
		return -1;
	}

	public static void depositGold (int v) {
		writeGold (loadDecrypted ("GOLD", GoldA, GoldB) + v);
	}

	public static void depositCrystal (int v) {
		saveEncrypted ("CRYSTAL", loadDecrypted ("CRYSTAL", CrystalA, CrystalB) + v, CrystalA, CrystalB);
	}

	public static void writeGold (int v) {
		saveEncrypted ("GOLD", v, GoldA, GoldB);
	}

	public static void saveScroll (int delta) {
		saveEncrypted ("SCROLL", loadDecrypted ("SCROLL", 6, 27) + delta, 6, 27);
	}
	#endregion

	#region items, hero, weapons
	/// <summary>
	/// The ten item slots; -1 is an empty slot.
	/// </summary>
	public static int[] loadAllItems () {
		int[] slots = {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
		string[] saved = DecryptedToString ("ITEMS", StoreA, StoreB).Split (',');
		for (int i = 0; i < slots.Length && i < saved.Length; i++)
			if (!int.TryParse (saved [i], out slots [i])) slots [i] = -1;
		return slots;
	}

	public static void saveAllItems (int[] slots) {
		saveEncrypted ("ITEMS", string.Join (",", Array.ConvertAll (slots, s => s.ToString ())), StoreA, StoreB);
	}

	/// <summary>
	/// The hero from the CSV that saveChar keeps: charNo, charName, attr 0-3, attrLevel 0-3,
	/// height, reflectForce x and y. Nothing saved gives an empty name and zero attributes.
	/// </summary>
	public static CharAttr loadChar () {
		CharAttr ca = new CharAttr ();
		ca.charName = string.Empty;
		string[] f = DecryptedToString ("CHAR", StoreA, StoreB).Split (',');
		if (f.Length < 13) return ca;
		int.TryParse (f [0], out ca.charNo);
		ca.charName = f [1];
		for (int i = 0; i < 4; i++) {
			float.TryParse (f [2 + i], out ca.attr [i]);
			int.TryParse (f [6 + i], out ca.attrLevel [i]);
		}
		float.TryParse (f [10], out ca.height);
		float x, y;
		float.TryParse (f [11], out x);
		float.TryParse (f [12], out y);
		ca.reflectForce = new Vector2 (x, y);
		return ca;
	}

	public static void saveChar (string csv) {
		saveEncrypted ("CHAR", csv, StoreA, StoreB);
	}

	public static void saveChar (CharAttr ca) {
		saveChar (ca.charNo + "," + ca.charName + "," + ca.attr [0] + "," + ca.attr [1] + "," + ca.attr [2] + "," + ca.attr [3] + ","
			+ ca.attrLevel [0] + "," + ca.attrLevel [1] + "," + ca.attrLevel [2] + "," + ca.attrLevel [3] + ","
			+ ca.height + "," + ca.reflectForce.x + "," + ca.reflectForce.y);
	}

	/// <summary>
	/// The equipped weapon; the default weapon when none is saved.
	/// </summary>
	public static WeaponInStash GetCurWep () {
		WeaponInStash w = new WeaponInStash ();
		string[] f = DecryptedToString ("CURWEP", StoreA, StoreB).Split (new char[] {','}, 6);
		if (f.Length < 6) return w;
		int.TryParse (f [0], out w.relativeNo);
		int.TryParse (f [1], out w.price);
		int.TryParse (f [2], out w.level);
		int.TryParse (f [3], out w.atk);
		int.TryParse (f [4], out w.skill);
		w.name = f [5];
		return w;
	}

	public static void SaveCurWep (WeaponInStash w) {
		saveEncrypted ("CURWEP", w.relativeNo + "," + w.price + "," + w.level + "," + w.atk + "," + w.skill + "," + w.name, StoreA, StoreB);
	}

	/// <summary>
	/// The stash, each weapon as (relativeNo, level, atk, skill); empty when none.
	/// </summary>
	public static Vector4[] GetWeapon () {
		List<Vector4> weps = new List<Vector4> ();
		foreach (string s in DecryptedToString ("STASHINWEAPON", StoreA, StoreB).Split (new char[] {';'}, StringSplitOptions.RemoveEmptyEntries)) {
			string[] f = s.Split (',');
			weps.Add (new Vector4 (float.Parse (f [0]), float.Parse (f [1]), float.Parse (f [2]), float.Parse (f [3])));
		}
		return weps.ToArray ();
	}

	static void saveWeapons (List<Vector4> weps) {
		string s = string.Empty;
		foreach (Vector4 w in weps)
			s += w.x + "," + w.y + "," + w.z + "," + w.w + ";";
		saveEncrypted ("STASHINWEAPON", s, StoreA, StoreB);
	}

	public static void SaveAllWeapons (List<WeaponInStash> list) {
		List<Vector4> weps = new List<Vector4> ();
		foreach (WeaponInStash w in list)
			weps.Add (new Vector4 (w.relativeNo, w.level, w.atk, w.skill));
		saveWeapons (weps);
	}

	/// <summary>
	/// Adds a won weapon (relativeNo, level, atk) to the stash, without a skill.
	/// </summary>
	public static void StashInWeapon (Vector3 w) {
		StashInWeapon (new Vector3[] {w});
	}

	public static void StashInWeapon (Vector3[] won) {
		List<Vector4> weps = new List<Vector4> (GetWeapon ());
		foreach (Vector3 w in won)
			weps.Add (new Vector4 (w.x, w.y, w.z, 0));
		saveWeapons (weps);
	}

	/// <summary>
	/// One '0' (locked) or '1' (unlocked) for each of the 31 weapons.
	/// </summary>
	public static string getCategoryList () {
		string list = DecryptedToString ("CATEGORY", StoreA, StoreB);
		return list.Length < 31 ? new string ('0', 31) : list;
	}

	public static void saveCategoryList (string list) {
		saveEncrypted ("CATEGORY", list, StoreA, StoreB);
	}
	#endregion
}
