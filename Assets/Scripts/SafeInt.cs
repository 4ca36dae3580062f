using UnityEngine;

// An int kept in memory and saved through PlayerPrefs
public class SafeInt {
	int Value;

	public SafeInt(int V)
	{
		Value = V;
	}

	public int Get()
	{
		return Value;
	}

	public void Set(int V)
	{
		Value = V;
	}

	public void LoadInt(string Key, int Default)
	{
		Value = PlayerPrefs.GetInt(Key, Default);
	}

	public void SaveInt(string Key)
	{
		PlayerPrefs.SetInt(Key, Value);
	}
}
