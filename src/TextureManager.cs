/*
 * Keeps a cached texture per material slot, indexed by MaterialIndex, loading it from Resources by
 * name on demand and binding it to the slot's material; unloading clears both. The object survives
 * scene loads, and the static Load and Unload throw until it has woken.
 */
using UnityEngine;

public class TextureManager : MonoBehaviour {
	private static TextureManager singleton;
	
	public Material[] materials;
	public string[] textureNames;
	
	private Texture2D[] textures;
	
	private Texture2D emptyTex;
	
	private void Awake () {
		DontDestroyOnLoad(gameObject);
		singleton = this;
		
		emptyTex = new Texture2D(2, 2);
		
		textures = new Texture2D[materials.Length];

        // Overrides these slots' names at wake, after the serialized values are applied;
        // ReplaceWith can change any slot later.
        textureNames[(int)MaterialIndex.VEHICLES] = textureNames[(int)MaterialIndex.VEHICLES_COLORIZED] = "Textures/Android/Vehicles";
        textureNames[(int)MaterialIndex.MINIGAME] = "Textures/Android/Minigame";
        textureNames[(int)MaterialIndex.MINIGAME_TEXT] = "Textures/Android/MinigameText";
	}
	
	private void OnApplicationQuit () {
		for (var i = 0; i < materials.Length; i++) {
			materials[i].mainTexture = null;
		}
	}
	
	public static void ReplaceWith (MaterialIndex material, string textureName) {
		singleton.textureNames[(int)material] = textureName;
	}
	
	public static void Load (MaterialIndex materialName) {		
		if (!singleton) {
			throw new UnityException("TextureManager not present or not yet initialized");
		}
		
		singleton.LoadFor(materialName);
	}
	
	private void LoadFor (MaterialIndex materialName) {
		int index = (int)materialName;
		
		// A cached texture is rebound without reloading.
		if (textures[index] != null) {
			materials[index].mainTexture = textures[index];
			return;
		}
		
		// A missing or non-texture asset leaves null in the slot, so the next Load tries again.
		textures[index] = Resources.Load(textureNames[index]) as Texture2D;
		materials[index].mainTexture = textures[index];
	}

	public static void Unload (MaterialIndex materialName) {
		if (!singleton) {
			throw new UnityException("TextureManager not present or not yet initialized");
		}
		
		singleton.UnloadFor(materialName);
	}
	
	private void UnloadFor (MaterialIndex materialName) {
		int index = (int)materialName;
		materials[index].mainTexture = null;
		Resources.UnloadAsset(textures[index]);
		textures[index] = null;
	}
}
