/*
 * Checks the server time at a fixed interval and shows the main panel's attendance button when the
 * server's date is later than the player's last stored attendance date. Start hides the button
 * first. Unless DDGameManager's m_skipAttendance is set, it then runs one endless coroutine. Each
 * round, that coroutine calls the server-time URL through DDNetworkManager, decrypts and decodes
 * the reply, and turns the button on or off. The parsed server time is kept in m_lastServerTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDAttendanceManager : MonoBehaviour {
    public static DDAttendanceManager Instance;

    [HideInInspector]
    public DateTime m_lastServerTime;
    [SerializeField]
    private float m_checkIntervalTime = 600f;

    void Awake() {
        Instance = this;
    }

    private void Start() {
        DDMainPanel.Instance.ShowAttendanceButton(false);

        if (DDGameManager.Instance.m_skipAttendance == false) {
            StartCoroutine(CoCheckAttendance());
        }
    }

    private IEnumerator CoCheckAttendance() {
        string webResult = string.Empty;

        while (true) {
            // No request is made while the attendance panel is open; the loop only waits for the
            // next interval.
            if (DDAttendancePanel.Instance.isActiveAndEnabled == false) {
                // Cleared each round so a result from an earlier round is not read again when the
                // URL is empty or the call returns nothing.
                webResult = string.Empty;

                if (string.IsNullOrEmpty(DDGameManager.Instance.m_serverTimeUrl) == false) {
                    // Appending "?" and the current Time.time makes each request's URL differ from
                    // the previous one.
                    yield return StartCoroutine(DDNetworkManager.Instance.CoWebAPICall(DDGameManager.Instance.m_serverTimeUrl +"?"+ Time.time.ToString(),
                                                                                       null, (string value) => webResult = value));
                }

                if (string.IsNullOrEmpty(webResult) == false) {
                    try {
                        Hashtable hash = (Hashtable)DDMiniJSON.JsonDecode(DDAES256Cipher.AES_decrypt(webResult, ("^AES_KEY_PLACEHOLDER^").Replace("^", string.Empty)));
                        int resultCode = int.Parse(hash["result_code"].ToString());

                        // Any other result code, a missing field, a date not in the expected
                        // format, or a failed decrypt (all caught below) leaves the button as it
                        // was.
                        if (resultCode == (int)ServerCodeTypes.SUCESS) {
                            DateTime lastAttendanceDate = DDPlayerData.GetLastAttendanceDate();
                            this.m_lastServerTime = DateTime.ParseExact(hash["now_date"].ToString(), "yyyy-MM-dd HH:mm:ss", null);

                            if (this.m_lastServerTime.Date > lastAttendanceDate) {
                                DDMainPanel.Instance.ShowAttendanceButton(true);
                            } else {
								DDMainPanel.Instance.ShowAttendanceButton(false);
							}
                        }
                    } catch (Exception) {

                    }
                }
            }

            // WaitForSeconds counts scaled time, so the 600 s default lasts longer while
            // Time.timeScale is below 1.
            yield return new WaitForSeconds(m_checkIntervalTime);
        }
    }
}
