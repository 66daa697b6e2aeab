/*
 * Debug GUI with LOAD and UNLOAD buttons that call TextureManager for a fixed list of material
 * slots; UNLOAD also schedules a sweep of unused assets and a garbage collection.
 */
using UnityEngine;
using System;

public class TMTest : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
    void OnGUI () {
        // Pushes the buttons 250 pixels down the window.
        GUILayout.Space(250);

        if (GUILayout.Button("LOAD")) {
			// Each Load binds the slot's texture to its material, reading from Resources only if
			// the slot isn't cached; TextureManager throws if it hasn't woken yet.
			TextureManager.Load(MaterialIndex.UI_MAINPAGE);
			TextureManager.Load(MaterialIndex.UI_INGAME);
			TextureManager.Load(MaterialIndex.SIDE_MOUNTAINS);
			TextureManager.Load(MaterialIndex.BASEPROPS);
			TextureManager.Load(MaterialIndex.BASEPROPS_DOUBLE);
			TextureManager.Load(MaterialIndex.BASEPROPS_ADDITIVE);
			TextureManager.Load(MaterialIndex.CHARACTER_FACES);
			TextureManager.Load(MaterialIndex.CHARACTER_FACES_DOUBLE);
			TextureManager.Load(MaterialIndex.CAVE);
			TextureManager.Load(MaterialIndex.ENEMIES);
			TextureManager.Load(MaterialIndex.MOTHER_WORM);
			TextureManager.Load(MaterialIndex.SPECIAL_PICKUP);
			TextureManager.Load(MaterialIndex.DRILL_PARTICLES);
			TextureManager.Load(MaterialIndex.VEHICLES);
			TextureManager.Load(MaterialIndex.VEHICLES_COLORIZED);
			TextureManager.Load(MaterialIndex.SHOP_ICONS);
			TextureManager.Load(MaterialIndex.SHOP_ICONS_DOUBLE);
			TextureManager.Load(MaterialIndex.BLACKBARS);
			TextureManager.Load(MaterialIndex.SCORE_SCREEN);
			TextureManager.Load(MaterialIndex.MAGNET_ANIMATION);
			TextureManager.Load(MaterialIndex.WORM_WARNING);
        }

        if (GUILayout.Button("UNLOAD")) {
            // Each Unload clears the material's texture and releases the cached one, so the next
            // Load reads it from Resources again.
            TextureManager.Unload(MaterialIndex.UI_MAINPAGE);
            TextureManager.Unload(MaterialIndex.UI_INGAME);
			TextureManager.Unload(MaterialIndex.SIDE_MOUNTAINS);
			TextureManager.Unload(MaterialIndex.BASEPROPS);
			TextureManager.Unload(MaterialIndex.BASEPROPS_DOUBLE);
			TextureManager.Unload(MaterialIndex.BASEPROPS_ADDITIVE);
			TextureManager.Unload(MaterialIndex.CHARACTER_FACES);
			TextureManager.Unload(MaterialIndex.CHARACTER_FACES_DOUBLE);
			TextureManager.Unload(MaterialIndex.CAVE);
			TextureManager.Unload(MaterialIndex.ENEMIES);
			TextureManager.Unload(MaterialIndex.MOTHER_WORM);
			TextureManager.Unload(MaterialIndex.SPECIAL_PICKUP);
			TextureManager.Unload(MaterialIndex.DRILL_PARTICLES);
			TextureManager.Unload(MaterialIndex.VEHICLES);
			TextureManager.Unload(MaterialIndex.VEHICLES_COLORIZED);
			TextureManager.Unload(MaterialIndex.SHOP_ICONS);
			TextureManager.Unload(MaterialIndex.SHOP_ICONS_DOUBLE);
			TextureManager.Unload(MaterialIndex.BLACKBARS);
			TextureManager.Unload(MaterialIndex.SCORE_SCREEN);
			TextureManager.Unload(MaterialIndex.MAGNET_ANIMATION);
			TextureManager.Unload(MaterialIndex.WORM_WARNING);

			// Invoke finds Unload by name, so renaming that method breaks this call without a
			// compile error; the sweep runs 0.1 s after the click.
			Invoke("Unload", 0.1f);
        }
    }

    private void Unload () {
        // Frees assets nothing references any more, then forces a managed collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
