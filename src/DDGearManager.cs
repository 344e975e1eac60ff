/*
 * Switches which room of gear is shown and, within that room, which gear slots show their upgraded
 * look. ChangeGearSet activates one room from m_roomList and records its index. RefreshGear reads
 * that index together with DDPlayerData.CurrentGearLevel to swap each slot between its default and
 * new object, so it should follow ChangeGearSet whenever the room changes. ShowGearDeployEffect
 * maps a global gear number to a room and slot using blocks of DDGameManager.GearCountPerSet, and
 * SetLeave tints every sprite in all rooms.
 */
using UnityEngine;

public class DDGearManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several exist, the one whose Awake runs last wins.
    /// </summary>
    public static DDGearManager Instance;

    /// <summary>
    /// Rooms are indexed by gear set. Each set's default and new lists below are read at slots 0 to
    /// GearCountPerSet − 1, so each list needs at least that many entries. Entries may be left
    /// empty for RefreshGear, which skips them.
    /// </summary>
    [SerializeField]
    private GameObject[] m_roomList;
    [SerializeField]
    private GameObject[] m_room00DefaultGearList;
    [SerializeField]
    private GameObject[] m_room00NewGearList;
    [SerializeField]
    private GameObject[] m_room01DefaultGearList;
    [SerializeField]
    private GameObject[] m_room01NewGearList;
    [SerializeField]
    private GameObject[] m_room02DefaultGearList;
    [SerializeField]
    private GameObject[] m_room02NewGearList;
    [SerializeField]
    private GameObject[] m_room03DefaultGearList;
    [SerializeField]
    private GameObject[] m_room03NewGearList;
    [SerializeField]
    private GameObject[] m_room04DefaultGearList;
    [SerializeField]
    private GameObject[] m_room04NewGearList;
    [SerializeField]
    private GameObject[] m_room05DefaultGearList;
    [SerializeField]
    private GameObject[] m_room05NewGearList;

    [SerializeField]
    private Color oldGearColor;

    /// <summary>
    /// Holds the last index passed to ChangeGearSet. It starts at 0, so RefreshGear uses the room00
    /// lists until a set is chosen.
    /// </summary>
    private int m_currentGearSet = 0;

    void Awake()
    {
        Instance = this;
    }
    
    /// <summary>
    /// Activates only the room whose index equals setIdx and deactivates the rest. An index outside
    /// the list leaves every room inactive but is still stored, and RefreshGear then treats it as
    /// set 0 unless it is 1 to 5.
    /// </summary>
    public void ChangeGearSet(int setIdx)
    {
        m_currentGearSet = setIdx;

        for (int i = 0; i < m_roomList.Length; i++)
        {
            if (i == setIdx)
            {
                m_roomList[i].SetActive(true);
            }
            else
            {

                m_roomList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each set owns the gear numbers starting at GearCountPerSet × set, and slot i shows its new
    /// object when i ≤ level − that offset. With 20 per set, set 2 and level 47 give a threshold of
    /// 7: slots 0–7 show new and slots 8–19 show default. A level below the offset gives a negative
    /// threshold, so all slots stay default. A level equal to the offset already upgrades slot 0.
    /// </summary>
    public void RefreshGear()
    {

        // The loop runs GearCountPerSet times regardless of list lengths, so every list must have
        // at least that many elements.
        for (int i = 0; i < DDGameManager.GearCountPerSet; i++)
        {
            // The level is cast to int before subtracting. The branches differ only in which room
            // lists they use and which multiple of GearCountPerSet they subtract.
            if (m_currentGearSet == 5)
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet * 5)
                {
                    // Empty entries are skipped, so a slot may have only a default object or only
                    // a new object.
                    if (m_room05DefaultGearList[i] != null)
                    {
                        m_room05DefaultGearList[i].SetActive(false);
                    }
                    if (m_room05NewGearList[i] != null)
                    {
                        m_room05NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room05DefaultGearList[i] != null)
                    {
                        m_room05DefaultGearList[i].SetActive(true);
                    }
                    if (m_room05NewGearList[i] != null)
                    {
                        m_room05NewGearList[i].SetActive(false);
                    }
                }
            }
            else if (m_currentGearSet == 4)
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet * 4)
                {
                    if (m_room04DefaultGearList[i] != null)
                    {
                        m_room04DefaultGearList[i].SetActive(false);
                    }
                    if (m_room04NewGearList[i] != null)
                    {
                        m_room04NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room04DefaultGearList[i] != null)
                    {
                        m_room04DefaultGearList[i].SetActive(true);
                    }
                    if (m_room04NewGearList[i] != null)
                    {
                        m_room04NewGearList[i].SetActive(false);
                    }
                }
            }
            else if (m_currentGearSet == 3)
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet * 3)
                {
                    if (m_room03DefaultGearList[i] != null)
                    {
                        m_room03DefaultGearList[i].SetActive(false);
                    }
                    if (m_room03NewGearList[i] != null)
                    {
                        m_room03NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room03DefaultGearList[i] != null)
                    {
                        m_room03DefaultGearList[i].SetActive(true);
                    }
                    if (m_room03NewGearList[i] != null)
                    {
                        m_room03NewGearList[i].SetActive(false);
                    }
                }
            }
            else if (m_currentGearSet == 2)
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet * 2)
                {
                    if (m_room02DefaultGearList[i] != null)
                    {
                        m_room02DefaultGearList[i].SetActive(false);
                    }
                    if (m_room02NewGearList[i] != null)
                    {
                        m_room02NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room02DefaultGearList[i] != null)
                    {
                        m_room02DefaultGearList[i].SetActive(true);
                    }
                    if (m_room02NewGearList[i] != null)
                    {
                        m_room02NewGearList[i].SetActive(false);
                    }
                }
            }
            else if (m_currentGearSet == 1)
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet)
                {
                    if (m_room01DefaultGearList[i] != null)
                    {
                        m_room01DefaultGearList[i].SetActive(false);
                    }
                    if (m_room01NewGearList[i] != null)
                    {
                        m_room01NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room01DefaultGearList[i] != null)
                    {
                        m_room01DefaultGearList[i].SetActive(true);
                    }
                    if (m_room01NewGearList[i] != null)
                    {
                        m_room01NewGearList[i].SetActive(false);
                    }
                }
            }
            else
            {
                if (i <= (int)DDPlayerData.CurrentGearLevel)
                {
                    if (m_room00DefaultGearList[i] != null)
                    {
                        m_room00DefaultGearList[i].SetActive(false);
                    }
                    if (m_room00NewGearList[i] != null)
                    {
                        m_room00NewGearList[i].SetActive(true);
                    }
                }
                else
                {
                    if (m_room00DefaultGearList[i] != null)
                    {
                        m_room00DefaultGearList[i].SetActive(true);
                    }
                    if (m_room00NewGearList[i] != null)
                    {
                        m_room00NewGearList[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gear number 47 with 20 per set fails the ≥100, ≥80 and ≥60 tests and passes ≥40, so a
    /// DeployedBlue effect from the pool is placed at m_room02NewGearList[7]. Every number of 100
    /// or more maps into room05, so the resulting slot must stay below that list's length. Unlike
    /// in RefreshGear, the chosen new-gear entry must be assigned.
    /// </summary>
    public void ShowGearDeployEffect(GearTypes gearType)
    {
        if ((int)gearType >= DDGameManager.GearCountPerSet * 5)
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room05NewGearList[(int)gearType - DDGameManager.GearCountPerSet * 5].transform.position).Reset().TakeOff();
        }
        else if ((int)gearType >= DDGameManager.GearCountPerSet * 4)
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room04NewGearList[(int)gearType - DDGameManager.GearCountPerSet * 4].transform.position).Reset().TakeOff();
        }
        else if ((int)gearType >= DDGameManager.GearCountPerSet * 3)
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room03NewGearList[(int)gearType - DDGameManager.GearCountPerSet * 3].transform.position).Reset().TakeOff();
        }
        else if ((int)gearType >= DDGameManager.GearCountPerSet * 2)
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room02NewGearList[(int)gearType - DDGameManager.GearCountPerSet * 2].transform.position).Reset().TakeOff();
        }
        else if ((int)gearType >= DDGameManager.GearCountPerSet)
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room01NewGearList[(int)gearType - DDGameManager.GearCountPerSet].transform.position).Reset().TakeOff();
        }
        else
        {
            DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue).Place(m_room00NewGearList[(int)gearType].transform.position).Reset().TakeOff();
        }
    }

    /// <summary>
    /// GetComponentsInChildren with true includes inactive objects, so hidden rooms and hidden gear
    /// are recoloured too. Every sprite's color is overwritten with gray or white, replacing any
    /// other tint it had.
    /// </summary>
    public void SetLeave(bool leave)
    {
        for (int i = 0; i < m_roomList.Length; i++)
        {
            SpriteRenderer[] spriteList = m_roomList[i].GetComponentsInChildren<SpriteRenderer>(true);

            for (int j = 0; j < spriteList.Length; j++)
            {
                if (leave == true)
                {
                    spriteList[j].color = Color.gray;
                }
                else
                {
                    spriteList[j].color = Color.white;
                }
            }
        }
    }
}
