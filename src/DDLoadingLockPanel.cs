using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 화면 전환 중에 입력을 막는 UI Panel.
/// </summary>
public class DDLoadingLockPanel : DDPanel
{
    public static DDLoadingLockPanel Instance = null;

    [SerializeField]
    private Text m_loadingText;

	protected void Awake()
	{
        base.Awake();

        Instance = this;
	}

    public void ShowLoadingText(string text)
    {
        if(m_loadingText!=null)
        {
            m_loadingText.text = text;
        }
    }
}
