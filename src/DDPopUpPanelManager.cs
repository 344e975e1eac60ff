using UnityEngine;

/// <summary>
/// Tracks open pop-up panels so the back key acts on the topmost one.
/// </summary>
public class DDPopUpPanelManager : MonoBehaviour {
    public static DDPopUpPanelManager Instance;

    public int PanelStackCount {
        get { return m_panelStack.Count; }
    }

    protected DDStack m_panelStack = new DDStack(true);

    void Awake() {
        Instance = this;
    }

    public void Reset() {
        m_panelStack.Clear();
    }

    public void OnOpenPopUpPanel(DDPopUpPanel panel) {
        m_panelStack.Push(panel);
    }

    public void OnClosePopUpPanel(DDPopUpPanel popUpPanel) {
        // Closing with an empty stack is ignored.
        if (m_panelStack.Count <= 0)
            return;

        // Removes the given panel, not necessarily the top.
        m_panelStack.Pop(popUpPanel);
    }

    /// <summary>
    /// 백 버튼을 처리한다.
    /// 근본 동작은 m_panelStack에 기록된 최상위 패널이 Esc 키를 지원하는 경우 보고 Esc 키를 실행해준다.
    /// </summary>
    /// <returns>백 버튼 처리 동작 결과</returns>
    public bool Back() {
        DDPopUpPanel topPopUpPanel = null;
        if (m_panelStack.Count > 0) {
            topPopUpPanel = (DDPopUpPanel)m_panelStack.Peek();
            // Non-escapable top panels block the back key; false lets the caller handle it.
            if (topPopUpPanel.IsEscapable) {
                topPopUpPanel.Back();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 모든 활성화된 PopUpPanel을 비활성화 시킨다.
    /// </summary>
    public void CloseAllPopUpPanels() {
        DDPopUpPanel popUpPanel = null;

        while (true) {
            if (m_panelStack.Count <= 0) {
                break;
            }
            // Pops before Close so the stack is already shrunk if Close reports back through
            // OnClosePopUpPanel.
            popUpPanel = (DDPopUpPanel)m_panelStack.Pop();
            popUpPanel.Close();
        }
    }

    public void ShowPopUpPanelList() {
        foreach (DDPopUpPanel panel in m_panelStack) {
        }
    }
}
