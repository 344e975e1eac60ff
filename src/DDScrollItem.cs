/*
 * Base for shop list rows: SetInfo binds an index, RefreshAll redraws everything, and Refresh
 * updates interactivity and the owned or available frames.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class DDScrollItem : MonoBehaviour {

    [SerializeField]
    protected Image m_gotFrameImage;

    [SerializeField]
    protected Image m_availableFrameImage;

    public abstract void SetInfo(int idx);
    public abstract void RefreshAll();
    public abstract void Refresh();
}
