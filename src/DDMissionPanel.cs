/*
 * Abstract base for mission panels, exposing a shared objective label that ShowMissionObjective
 * fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class DDMissionPanel : DDPanel {

    [SerializeField]
    protected Text m_objectiveText;

    public void ShowMissionObjective(string text) {
        m_objectiveText.text = text;
    }

}
