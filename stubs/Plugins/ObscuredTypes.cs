// Replaces the CodeStage Anti-Cheat Toolkit's ObscuredTypes: ObscuredInt (an int kept XOR-ed with its own key) and ObscuredString.EncryptDecrypt.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// An int that is never held in plain form: every assignment picks a fresh key and stores the value
	/// XOR-ed with it. It converts to and from int both ways, so the game's arithmetic and comparisons run
	/// on plain ints. Serializable, as the save files hold it through BinaryFormatter. The default (key 0,
	/// stored 0) reads 0.
	/// </summary>
	[Serializable]
	public struct ObscuredInt
	{
		int key;
		int encrypted;

		ObscuredInt(int value)
		{
			key = Random.Shared.Next(1, int.MaxValue);
			encrypted = value ^ key;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.encrypted ^ value.key;
		}

		/// <summary>
		/// The plain value, so string concatenation shows the number.
		/// </summary>
		public override string ToString()
		{
			return ((int)this).ToString();
		}
	}

	/// <summary>
	/// String obscuring: each character is XOR-ed with a fixed key, so the same call twice gives the
	/// original back.
	/// </summary>
	public static class ObscuredString
	{
		const string Key = "dcsave";

		public static string EncryptDecrypt(string value)
		{
			char[] result = new char[value.Length];
			for (int i = 0; i < value.Length; i++)
				result[i] = (char)(value[i] ^ Key[i % Key.Length]);
			return new string(result);
		}
	}
}
