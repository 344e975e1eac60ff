/*
 * Redeems a typed coupon code. The code is first checked against a semicolon-separated list of
 * codes already used on this device. If the code is new, a coroutine sends it with the user id as
 * AES-encrypted JSON to a check URL, and on success posts the same payload to a save URL before
 * granting the reward. The server also returns a coupon pack id, which is checked against the
 * player's used-pack list, so only one code per pack can be redeemed. A loading lock panel covers
 * the requests; afterwards the field is cleared and the panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class DDCouponPanel : DDPopUpPanel
{
    public static DDCouponPanel Instance;

    [SerializeField] private Text m_titleText;

    [SerializeField] private InputField m_couponInputField;
    [SerializeField] private Button m_okButton;

    [SerializeField] private AudioClip m_couponRewardFx;

    // ===============================================
    // Unity Methods
    // ===============================================
    protected new void Awake()
    {
        base.Awake();
        Instance = this;

        m_titleText.text = DDLocalizationManager.GetText("CouponPanel.Title");
        // The phone-pad keyboard and alphanumeric content type limit what the player can type into
        // the code field.
        m_couponInputField.keyboardType = TouchScreenKeyboardType.NamePhonePad;
        m_couponInputField.contentType = InputField.ContentType.Alphanumeric;
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void Open()
    {
        base.Open();
        // Clearing the field on open also leaves the OK button disabled, via Update, until
        // something is typed.
        m_couponInputField.text = string.Empty;
    }

    void Update()
    {
        if (string.IsNullOrEmpty(m_couponInputField.text))
        {
            m_okButton.interactable = false;
        }
        else
        {
            m_okButton.interactable = true;
        }
    }

    public void OnValueChanged()
    {
        // Uppercasing on every edit means the codes that are compared and stored are uppercase.
        m_couponInputField.text = m_couponInputField.text.ToUpper();
    }

    public void OnRequestButtonClicked()
    {
        bool isUsedCoupon = false;
        // The list is stored as code;code; with a trailing separator, so Split yields a final
        // empty entry. That entry never matches, because the OK button requires non-empty input.
        string usedCouponList = ObscuredPrefs.GetString("UsedCouponList", string.Empty);

        if (!string.IsNullOrEmpty(usedCouponList))
        {
            string[] buf = usedCouponList.Split(';');

            for (int i = 0; i < buf.Length; i++)
            {
                if (m_couponInputField.text.Equals(buf[i]))
                    isUsedCoupon = true;
            }
        }

        if (isUsedCoupon == true)
        {
            // A code already in the local list is rejected without any network request.
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("CouponPanel.AleadyUsedCoupon"),
                DDLocalizationManager.GetText("Common.OK"), okMethod: null);

            m_couponInputField.text = string.Empty;
        }
        else
        {
            StartCoroutine(CoCheckCoupon());
        }
    }

    /// <summary>
    /// Returns true if packId appears in the semicolon-separated pack list. For example, packId 7
    /// against "3;7;" splits into 3, 7 and an empty entry; the empty entry is skipped and 7
    /// matches. Every non-empty entry must parse as an integer.
    /// </summary>
    bool CheckAleadyUsedCouponPack(int packId)
    {
        bool hasUsed = false;

        if (!string.IsNullOrEmpty(DDPlayerData.UsedCouponPackList))
        {
            string[] buf = DDPlayerData.UsedCouponPackList.Split(';');
            for (int i = 0; i < buf.Length; i++)
            {
                if (string.IsNullOrEmpty(buf[i]) == false)
                {
                    if (packId == int.Parse(buf[i]))
                        hasUsed = true;
                }
            }
        }

        return hasUsed;
    }

    IEnumerator CoCheckCoupon()
    {
        // Blocks input until the Deactivate call at the end, which every branch reaches.
        DDLoadingLockPanel.Instance.Activate();

        // The trimmed code is what gets sent and later recorded as used.
        string inputCoupon = m_couponInputField.text.Trim();

        WWWForm form = new WWWForm();
        Hashtable dataTable = new Hashtable();
        dataTable.Add("coupon_num", inputCoupon);
        dataTable.Add("user_account", DDSocialManager.Instance.UserId.ToString());
        dataTable.Add("stamp", "0");

        // The payload is JSON encrypted with the same key expression used below to decrypt the
        // responses, so the request and response handling must change together.
        form.AddField("param", DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(dataTable).ToString(), "^YOUR_COUPON_AES_KEY^".Replace("^", string.Empty)));
        WWW request = new WWW(DDGameManager.Instance.CouponCheckUrl, form);
        // Suspends the coroutine until the request finishes or fails.
        yield return request;

        if (!string.IsNullOrEmpty(request.error))
        {
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"),
            DDLocalizationManager.GetText("Common.OK"), okMethod: null);
        }
        else
        {
            string resultJson = DDAES256Cipher.AES_decrypt(request.text, "^YOUR_COUPON_AES_KEY^".Replace("^", string.Empty));

            Hashtable json = DDMiniJSON.JsonDecode(resultJson) as Hashtable;
            // result_code decides the outcome; any code other than success is shown through
            // ShowServerErrorCode.
            int resultCode = int.Parse(json["result_code"].ToString());

            if (resultCode == (int)ServerCodeTypes.SUCESS)
            {
                CurrencyTypes rewardType = (CurrencyTypes)(int.Parse(json["reward_type"].ToString()));
                int rewardValue = int.Parse(json["reward_value"].ToString());
                int couponPackId = int.Parse(json["coupon_pack"].ToString());

                // The pack check can only happen after the server answers, because the pack id
                // comes from the response.
                if (CheckAleadyUsedCouponPack(couponPackId))
                {
                    DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.AleadyUsedCouponPack"),
                    DDLocalizationManager.GetText("Common.OK"), okMethod: null);
                }
                else
                {
                    // The same form, and so the same encrypted coupon and user data, is posted to
                    // the save endpoint.
                    WWW saveRequest = new WWW(DDGameManager.Instance.CouponSaveUrl, form);
                    yield return saveRequest;

                    if (!string.IsNullOrEmpty(saveRequest.error))
                    {
                        DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"),
                        DDLocalizationManager.GetText("Common.OK"), okMethod: null);
                    }
                    else
                    {
                        resultJson = DDAES256Cipher.AES_decrypt(saveRequest.text, "^YOUR_COUPON_AES_KEY^".Replace("^", string.Empty));

                        json = DDMiniJSON.JsonDecode(resultJson) as Hashtable;
                        resultCode = int.Parse(json["result_code"].ToString());

                        if (resultCode == (int)ServerCodeTypes.SUCESS)
                        {
                            // Money, Gem and SuperGem each credit the player and open a value
                            // dialog that shows the amount.
                            switch (rewardType)
                            {
                                case CurrencyTypes.Money:
                                    DDPlayerData.AddMoney(rewardValue);
                                    DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Money, "x " + rewardValue, false, DDLocalizationManager.GetText("CouponPanel.CouponRewarded"),
                                        DDLocalizationManager.GetText("Common.OK"), okMethod: null);
                                    break;

                                case CurrencyTypes.Gem:
                                    DDPlayerData.AddGem(rewardValue);
                                    DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, "x " + rewardValue + " " + DDLocalizationManager.GetText("Common.CountUnit"), false, DDLocalizationManager.GetText("CouponPanel.CouponRewarded"),
                                        DDLocalizationManager.GetText("Common.OK"), okMethod: null);
                                    break;

                                case CurrencyTypes.SuperGem:
                                    DDPlayerData.AddSuperGem(rewardValue);
                                    DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.SuperGem, "x " + rewardValue + " " + DDLocalizationManager.GetText("Common.CountUnit"), false, DDLocalizationManager.GetText("CouponPanel.CouponRewarded"),
                                        DDLocalizationManager.GetText("Common.OK"), okMethod: null);
                                    break;
                            }

                            // Both the code and its pack are recorded, then persisted, only after
                            // the save request succeeds.
                            ObscuredPrefs.SetString("UsedCouponList", ObscuredPrefs.GetString("UsedCouponList", string.Empty) + inputCoupon + ";");
                            DDPlayerData.UsedCouponPackList += couponPackId + ";";
                            DDPlayerData.SaveToPrefs();
                            DDSoundManager.Instance.PlayFx(m_couponRewardFx);
                        }
                        else
                        {
                            DDNetworkManager.ShowServerErrorCode((ServerCodeTypes)resultCode);
                        }
                    }
                }

                // Runs after a successful check, whether the reward was granted or the pack was
                // already used.
                DDMainPanel.Instance.RefreshAll();
            }
            else
            {
                DDNetworkManager.ShowServerErrorCode((ServerCodeTypes)resultCode);
            }
        }

        m_couponInputField.text = string.Empty;
        DDLoadingLockPanel.Instance.Deactivate();

        // Waits one frame after unlocking before closing the panel.
        yield return null;
        Close();
    }
}
