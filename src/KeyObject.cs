using UnityEngine;

public partial class KeyObject : IKeyContainer, IRoomObject {


	private static string PREFAB_PATH = "Prefabs/key_scaled";
	private static GameObject PREFAB_OBJ;
	private int keyID;

	public KeyObject(int keyID) {
		this.keyID = keyID;
	}
	
	
	/// <summary>
	/// Identifies which door this key opens, compared through Player.hasKey.
	/// </summary>
	public int getKeyID () {
		return keyID;
	}
}
