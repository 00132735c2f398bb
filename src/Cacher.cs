using System.Collections.Generic;

/// <summary>
/// Keeps the last value set of each currency, so that a value changed behind the game's back fails
/// verification.
/// </summary>
public class Cacher
{
	private Dictionary<string, int> values = new Dictionary<string, int>();
	
	public void setExp(int v) { values["exp"] = v; }
	public void setEnergy(int v) { values["energy"] = v; }
	public void setMaxEnergy(int v) { values["maxEnergy"] = v; }
	public void setCoins(int v) { values["coins"] = v; }
	public void setGems(int v) { values["gems"] = v; }
	public bool verifyExp(int v) { return Verify("exp", v); }
	public bool verifyEnergy(int v) { return Verify("energy", v); }
	public bool verifyMaxEnergy(int v) { return Verify("maxEnergy", v); }
	public bool verifyCoins(int v) { return Verify("coins", v); }
	public bool verifyGems(int v) { return Verify("gems", v); }
	
	private bool Verify(string key, int v)
	{
		int last;
		return values.TryGetValue(key, out last) && last == v;
	}
}
