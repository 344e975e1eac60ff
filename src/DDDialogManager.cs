/*
 * Creates dialog panels on demand. Each call instantiates a new copy of the matching prefab under
 * m_baseTransform and returns its panel component, so repeated calls give separate dialogs.
 */
using UnityEngine;

public class DDDialogManager : MonoBehaviour {
    public static DDDialogManager Instance;

    [SerializeField]
    private Transform m_baseTransform;
    [SerializeField]
    private Object m_dialogObject;
    [SerializeField]
    private Object m_valueDialogObject;

    void Awake() {
        Instance = this;
    }

    public DDDialogPanel GetDialog() {
        return ((GameObject)Instantiate(m_dialogObject, m_baseTransform)).GetComponent<DDDialogPanel>();
    }

    public DDValueDialogPanel GetValueDialog() {
        return ((GameObject)Instantiate(m_valueDialogObject, m_baseTransform)).GetComponent<DDValueDialogPanel>();
    }
}
