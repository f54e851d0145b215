using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Saves and loads the player's settings as one file under the persistent data path. PlayerData is
/// [Serializable] with private fields, which DataContractSerializer writes and reads as they are.
/// </summary>
public class FileController {

	private static string FILE_NAME = "playerSettings.xml";

	private string getPath() {
		return Path.Combine(Application.persistentDataPath, FILE_NAME);
	}

	/// <summary>
	/// The saved settings, or the defaults of PlayerData when nothing was saved yet.
	/// </summary>
	public PlayerData loadPlayerSettings() {
		if (!File.Exists(getPath())) {
			return new PlayerData();
		}
		using (FileStream file = File.OpenRead(getPath())) {
			return (PlayerData)new DataContractSerializer(typeof(PlayerData)).ReadObject(file);
		}
	}

	public void savePlayerSettings(PlayerData playerData) {
		using (FileStream file = File.Create(getPath())) {
			new DataContractSerializer(typeof(PlayerData)).WriteObject(file, playerData);
		}
	}
}
