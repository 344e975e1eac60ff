/*
 * Exposes an inspector-set list of other apps, each an id paired with an icon sprite, through the
 * static Instance set in Awake; the entries are read-only at runtime.
 */
using UnityEngine;

[System.Serializable]
public class OtherAppInfo {
    [SerializeField]
    private string m_id;
    [SerializeField]
    private Sprite m_iconSprite;

    public string Id {
        get { return m_id; }
    }
    public Sprite IconSprite {
        get { return m_iconSprite; }
    }
}

public class DDOtherAppsManager : MonoBehaviour {
    public static DDOtherAppsManager Instance;

    [SerializeField]
    private OtherAppInfo[] m_otherAppInfoList;

    public OtherAppInfo [] OtherAppInfoList {
        get { return m_otherAppInfoList; }
    }

    private void Awake() {
        Instance = this;
    }
}
