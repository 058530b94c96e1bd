/*
 * Shows a single map marker on the first level after a given one that has no points and was never
 * played, and puts that level's novelty texture on the shared icon material. Markers sit in four
 * arrays of 30 and are addressed by a flat index, location*30+level.
 */
using System;
using UnityEngine;

public class Flags : MonoBehaviour {
    public Material iconMaterial;

    public GameObject[] location1 = new GameObject[30];
    public GameObject[] location2 = new GameObject[30];
    public GameObject[] location3 = new GameObject[30];
    public GameObject[] location4 = new GameObject[30];

    public GameObject this[int index] {
        get {
            // Splits the flat index into location and level. For example, 65 gives location3[5],
            // and any index from 120 up returns null.
            int location = index / 30;
            int level = index % 30;
            switch (location) {
                case 0: return location1[level];
                case 1: return location2[level];
                case 2: return location3[level];
                case 3: return location4[level];
                default: return null;
            }
        }
    }

    public void ShowFlag(int loc_lev) {
        // Hides every child first, so at most one marker is active after the call.
        foreach (Transform t in transform) {
            t.gameObject.SetActive(false);
        }
        // Starts just after the given level and scans up to index 89, which covers the first three
        // locations.
        for (int i = loc_lev + 1; i < 90; i++) {
            if (this[i] != null) {
                if (APvDZ_Progress.GetLevelPoints(i / 30, i % 30) <= 0 && !APvDZ_Progress.WasPlayed(i / 30, i % 30)) {
                    this[i].SetActive(true);
                    // Drops the previous texture and unloads unused assets before loading the next
                    // one, so only one icon texture is held by the material.
                    if (iconMaterial.mainTexture != null) {
                        iconMaterial.mainTexture = null;
                        Resources.UnloadUnusedAssets();
                    }
                    // The texture is picked by the marker's position among its siblings, not by
                    // the level number.
                    iconMaterial.mainTexture = Resources.Load("novelty_on_map/icons/" + Briefing.TEXTURE_NAMES[this[i].transform.GetSiblingIndex()], typeof(Texture)) as Texture;
                    break;
                }
            }
        }
    }

    //! Удаляем текстуру, потому что если делать Resources.UnloadUnusedAssets(), то она удаляется.
    public void OnDestroy() {
        if (iconMaterial.mainTexture != null) {
            iconMaterial.mainTexture = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
