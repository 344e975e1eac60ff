/*
 * Holds inspector-assigned sprite arrays, one per icon category, and publishes the component
 * through the static Instance set in Awake so other code can read icons by index.
 */
using UnityEngine;

public class DDIconManager : MonoBehaviour {

    public static DDIconManager Instance;

    public Sprite[] IconGradeList;
    public Sprite[] IconSupporterList;
    public Sprite[] IconGearList;
    public Sprite[] IconCostumeList;
    public Sprite[] IconPetList;
    public Sprite[] IconMediaList;
    public Sprite[] IconCyberCafeList;
    public Sprite[] IconLeagueList;
    public Sprite[] IconCompanyList;
    public Sprite[] IconBoosterList;
    public Sprite[] IconGoodsList;

    void Awake() {
        Instance = this;
    }
}
