// Stands in for the game kit that the scripts were written for (its level settings and world
// variables): a small replacement written from src/'s calls, keeping each variable in PlayerPrefs.
using UnityEngine;

public static class LevelSettings {
	// Set by the rest of the game when the player's run ends.
	public static bool IsGameOver;
}

public static class WorldVariableTracker {
	public static InGameWorldVariable GetWorldVariable (string name) {
		return new InGameWorldVariable(name);
	}
}

// The int saved under its name in PlayerPrefs (0 when unset), so it survives a scene load.
public class InGameWorldVariable {
	private readonly string name;

	public InGameWorldVariable (string name) {
		this.name = name;
	}

	public int CurrentIntValue {
		get { return PlayerPrefs.GetInt(name); }
		set { PlayerPrefs.SetInt(name, value); }
	}
}
