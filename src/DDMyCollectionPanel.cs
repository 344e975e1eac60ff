/*
 * Publishes its instance through a static field, assigned in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDMyCollectionPanel : MonoBehaviour {

    public static DDMyCollectionPanel Instance;

    void Awake() {
        Instance = this;
    }
}
