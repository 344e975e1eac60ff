/*
 * Pop-up that lists achievements: Awake builds one DDAchievementItem row per type under the
 * content transform, and each Open refreshes every row found among the panel's children.
 */
using UnityEngine;
using Data;

public class DDAchievementPanel : DDPopUpPanel
{
    public static DDAchievementPanel Instance = null;

    public UnityEngine.Object m_scrollItemPrefab = null;
    public Transform m_contentTransform = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        // One row per AchievementTypes value, each cast from its index by the row.
        for (int i = 0; i < (int)AchievementTypes.Count; ++i)
        {
            GameObject go = (GameObject)Instantiate(m_scrollItemPrefab);
            // SetParent keeps the world transform by default, so local scale and position are set
            // back to one and zero right after it.
            go.transform.SetParent(m_contentTransform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            DDAchievementItem item = go.GetComponent<DDAchievementItem>();
            item.SetInfo(i);
            item.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();
        RefreshAll();
    }

    public override void RefreshAll()
    {
        // Called without arguments, GetComponentsInChildren skips inactive rows.
        DDScrollItem[] itemList = GetComponentsInChildren<DDScrollItem>();

        foreach (DDScrollItem item in itemList)
        {
            item.RefreshAll();
        }
    }
}
