/*
 * Wraps web requests and server error reporting. CoWebAPICall is a coroutine that callers run
 * through StartCoroutine and yield on. It sends the request, checks it once per frame up to a
 * five-second limit, and passes the body or an empty string to the result callback.
 * ShowServerErrorCode turns a ServerCodeTypes value into a localized message shown in a new dialog
 * from DDDialogManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class DDNetworkManager : MonoBehaviour {
    public static DDNetworkManager Instance;

    void Awake() {
        Instance = this;
    }

    public IEnumerator CoWebAPICall(string url, WWWForm formParam, Action<string> result) {
        float elapsedTime = 0.0f;
        WWW www = null;

        // With a form the request is sent as a POST; without one it is a GET.
        if (formParam != null) {
            www = new WWW(url, formParam);
        } else {
            www = new WWW(url);
        }

        while (!www.isDone) {
            yield return null;
            // Time.deltaTime is scaled, so the 5 s limit stretches with Time.timeScale: at 0.5 it
            // takes 10 real seconds, and at 0 the loop waits until the request finishes.
            elapsedTime += Time.deltaTime;

            if (elapsedTime > 5.0f) {
                break;
            }
        }

        // The callback runs once, receiving an empty string on timeout or error, so callers cannot
        // tell these apart from an empty body.
        if (!www.isDone) {
            result(string.Empty);
        } else if (string.IsNullOrEmpty(www.error) == false) {
            result(string.Empty);
        } else {
            result(www.text);
        }
    }

    public static void ShowServerErrorCode(ServerCodeTypes codeType) {
        // Related codes share one message: the four database errors show the server error text,
        // the three data errors show the invalid data text, and the three coupon lookup errors
        // show the invalid coupon text.
        switch (codeType) {
            case ServerCodeTypes.ERROR_DBCONN:
            case ServerCodeTypes.ERROR_DEFIND:
            case ServerCodeTypes.ERROR_DEMYSQL:
            case ServerCodeTypes.ERROR_DESQL:
                // Each dialog has an empty title and a localized OK button with a null action; a
                // text key that is not loaded shows as an empty string.
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ACCOUNT_EMPTY:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidAccount"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ACCOUNT_NOTEXIST:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NoServerData"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_DATA_EMPTY:
            case ServerCodeTypes.ERROR_MAIN_LOAD:
            case ServerCodeTypes.ERROR_MAIN_SAVE:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidServerData"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_EMPTY:
            case ServerCodeTypes.ERROR_COUPON_LOAD:
            case ServerCodeTypes.ERROR_COUPON_NOTEXIST:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidCoupon"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_SAVE:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ErrorSaveCoupon"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_USED:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.AleadyUsedCoupon"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_EXPIRE:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ExpiredCoupon"),
                                                          DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            // Any code not listed above, including success, shows nothing.
            default:
                break;
        }
    }
}
