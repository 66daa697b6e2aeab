/*
 * Stores an array of bonus-mode settings and saves or loads it as a binary file named fileName.txt
 * in the SpecialInfo folder under streaming assets. Loading runs through a binder that accepts
 * only the settings array, the settings class and the mode enum. Clear autosaves before dropping
 * the array.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

[Serializable]
public class SpecialInfo {
    public string name;
    public SpecialMode mode;
    public float triggerDistance;
    public float length;
    public bool obstacles;
    public float obstacleChance;
}

sealed class SpecialInfoBinder : SerializationBinder {
	private static readonly Type[] allowedTypes = { typeof(SpecialInfo[]), typeof(SpecialInfo), typeof(SpecialMode) };
	
	/// <summary>
	/// Matches on full type name only, ignoring the assembly name; any other type throws, which
	/// Load's catch logs.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName) {
		for (int i = 0; i < allowedTypes.Length; i++) {
			if (allowedTypes[i].FullName == typeName) {
				return allowedTypes[i];
			}
		}
		throw new SerializationException("Unexpected type in SpecialInfo file: " + typeName);
	}
}

public class SpecialInfoEditor : MonoBehaviour {
	public SpecialInfo[] specialInfo;
	
	public void Save(string fileName, bool overwrite) {
		// Without overwrite an existing file is kept and an error logged; otherwise
		// FileMode.Create truncates it.
		if (File.Exists(Application.streamingAssetsPath + "/SpecialInfo/" + fileName + ".txt") && !overwrite) {
			Debug.LogError("File already exists, Select overwrite if you want to replace it.");
			return;
		}
		FileStream saveFile = new FileStream(Application.streamingAssetsPath + "/SpecialInfo/" + fileName + ".txt", FileMode.Create);
		try {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(saveFile, specialInfo);
		}
		catch (System.Runtime.Serialization.SerializationException e) {
			Debug.LogError("Exception when loading SpecialInfo: " + e.Message);
		}
		finally {
			saveFile.Close();
		}
	}
	
	public void Load(string fileName) {
		// FileMode.Open throws on a missing file outside the try; on a serialization error the
		// array keeps its previous value.
		FileStream loadFile = new FileStream(Application.streamingAssetsPath + "/SpecialInfo/" + fileName + ".txt", FileMode.Open);
		try {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SpecialInfoBinder();
			specialInfo = (SpecialInfo[])bf.Deserialize(loadFile);
		}
		catch (System.Runtime.Serialization.SerializationException e) {
			Debug.LogError("Exception when loading SpecialInfo: " + e.Message);
		}
		finally {
			loadFile.Close();
		}
	}
	
	public void Clear (bool yesImSure) {
		if (!yesImSure) {
			return;
		}
		
		Save("autosave", true);
		specialInfo = null;
	}
}
