/*
 * Popup that shows one hint image from hintList. Awake loads every sprite in a Resources atlas and
 * gives each sprite whose name is in a fixed table to the Image of the hintList entry at the
 * matching LEVEL_HINT_ID. Show opens the base wait menu with null texts and then activates only
 * the chosen entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HintMenu : WaitMenu {

    public GameObject[] hintList;

    public void Show(int index, BaseMenu backMenu, System.Action<bool> callback = null)
    {
        Show(null, null, false, false, true, backMenu, callback);
        // An index outside 0..hintList.Length-1 leaves every hint hidden.
        for (int i = 0; i < hintList.Length; i++)
        {
            hintList[i].SetActive((i == index));
        }
    }

    public override void Awake()
    {
        base.Awake();
        
            Sprite[] spriteHint = Resources.LoadAll<Sprite>("atlas_tutorial_2048x2048_good");
            Dictionary<string, int> nameToIndex = new Dictionary<string, int>
            {
                {"hint_sunflower", (int)LEVEL_HINT_ID.SUNFLOWER},
                {"hint_tomato", (int)LEVEL_HINT_ID.TOMATO},
                {"hint_bombing", (int)LEVEL_HINT_ID.BOMBING_AIR_SUPPORT},
                {"hint_airfall", (int)LEVEL_HINT_ID.AIRFALL},
                {"hint_air_support", (int)LEVEL_HINT_ID.AIR_SUPPORT},
                {"hint_kamikaze", (int)LEVEL_HINT_ID.KAMIKAZE},
                {"hint_nosedive", (int)LEVEL_HINT_ID.NOSEDIVE},
                {"hint_frog", (int)LEVEL_HINT_ID.FROG},
                {"hint_pyrotechnist", (int)LEVEL_HINT_ID.PYROTECHNIST},
                {"hint_avalanche", (int)LEVEL_HINT_ID.AVALANCHE},
                {"hint_pumpkin", (int)LEVEL_HINT_ID.PUMPKIN},
                {"hint_carrot", (int)LEVEL_HINT_ID.CARROT},
                {"hint_plant_boss", (int)LEVEL_HINT_ID.PLANT_BOSS},
                {"hint_sunflower_zero", (int)LEVEL_HINT_ID.SUNFLOWER_ZERO},
                {"hint_tomato_zero", (int)LEVEL_HINT_ID.TOMATO_ZERO}
            };

            for (int i = 0; i < spriteHint.Length; ++i)
            {
                // Sprites whose names are not in the table are ignored. hintList needs an entry,
                // with an Image component, at every id used in the table, otherwise the indexing
                // fails.
                if (nameToIndex.ContainsKey(spriteHint[i].name))
                {
                    hintList[nameToIndex[spriteHint[i].name]].GetComponent<Image>().sprite = spriteHint[i];
                }
            }
        
    }
}
