/*
 * Keeps a regenerating life counter that is stored in PlayerPrefs and drives the menu's life
 * labels and buttons. Each life comes back after RelifePeriod seconds. Elapsed time is measured
 * from two clocks: device uptime and a wall-clock timestamp counted from a fixed origin, both in
 * seconds. Both are saved so regeneration continues while the game is closed. Awake loads the
 * stored state, and each frame Update calls UpdateLifeVisual, which first runs CalcLifesCount to
 * add any earned lives and then refreshes the labels. LifeLose and LifeAdd change and save the
 * count. Buying the full version sets RelifePeriod to 1 second.
 */
using UnityEngine;
using System;

public class PlayLifes : MonoBehaviour {
    #region Base variables
    /// <summary>
    /// Static fields persist across scenes and are shared by every PlayLifes instance. CurrentLifes
    /// starts at 4 only until Initialize loads the saved value.
    /// </summary>
    public static SafeInt MaxLifeCount = new SafeInt(10);
    public static SafeInt CurrentLifes = new SafeInt(4);
    public GameObject Lbl_LifesCount;
    public GameObject Lbl_TimeToNext;
    public GameObject Lbl_TimeToAll;
    public GameObject Btn_BeginGame;
    public GameObject Btn_FasterLife;
    public GameObject Btn_Buy;
    public GameObject Lbl_Buy;
    /// <summary>
    /// Regeneration period in seconds: 20 * 60 = 1200, so one life every 20 minutes.
    /// </summary>
    public static int RelifePeriod = 20 * 60;
    public static long LastRelifeTime = 0, LastRelifeUpTime = 0;
    /// <summary>
    /// CurrentTick and LastTick record the clock that CalcLifesCount last used, so UpdateLifeVisual
    /// can compute countdowns against it.
    /// </summary>
    public static long CurrentTick = 0,
    LastTick = 0;
    public static bool IsFullVersion = false;
    #endregion

    #region IAP Methods

    public void FullVersionBought() {
        MenuItemAmim.MainMeunuStt = 5;
        SetupFullVersion();
    }

    #endregion
    #region Unity methods

    void Awake() {
        // The saved full-version flag is read before Initialize, so RelifePeriod is already 1 when
        // regeneration is first calculated.
        IsFullVersion = PlayerPrefs.GetInt("IsFullVersion", 0) == 1;
        if (IsFullVersion) {
            SetupFullVersion();
        }
        Initialize();
        Debug.Log(CurrentLifes.Get());
        UpdateLifeVisual();
    }

    void Start() {
    }
		
    public void SetupFullVersion() {
        // Persisting the flag makes later Awake calls reapply the full version, including the
        // one-second RelifePeriod.
        PlayerPrefs.SetInt("IsFullVersion", 1);
        Btn_Buy.SetActive(false);
        Lbl_Buy.SetActive(true);
        IsFullVersion = true;
        RelifePeriod = 1;
    }

    // Update is called once per frame
    void Update() {
        UpdateLifeVisual();
    }
		#endregion

    #region Life Methods
    public static void Initialize() {
        CurrentLifes.LoadInt("CurrentLifes", MaxLifeCount.Get());
        LastRelifeTime = LoadLongFromPref("LastRelifeTime", GetCurrentTimeStamp());
        // Without saved values, the timers default to now on both clocks. Uptime is divided by
        // 1000 so it is in the same unit as the seconds-based timestamp.
        LastRelifeUpTime = LoadLongFromPref("LastRelifeUpTime", (long)DeviceUptime.GetSystemUptime() / 1000);
    }

    public static int LifeLose() {
        // While lives are full, regeneration time keeps advancing but is clamped away. The timers
        // are restarted here on the first loss so the countdown to the next life begins now, not
        // at some earlier point.
        if (CurrentLifes.Get() == MaxLifeCount.Get()) {
            SaveLongToPref("LastRelifeTime", PlayLifes.GetCurrentTimeStamp());
            LastRelifeTime = PlayLifes.GetCurrentTimeStamp();
            SaveLongToPref("LastRelifeUpTime", (long)DeviceUptime.GetSystemUptime() / 1000);
            LastRelifeUpTime = (long)DeviceUptime.GetSystemUptime() / 1000;
        }
        // No lower bound is applied here. GetLifesCountStatus and UpdateLifeVisual treat zero or
        // below as empty.
        CurrentLifes.Set(CurrentLifes.Get() - 1);
        CurrentLifes.SaveInt("CurrentLifes");
        return CurrentLifes.Get();
    }

    public static int LifeAdd(int _Count) {
        CurrentLifes.Set(CurrentLifes.Get() + _Count);
        CurrentLifes.SaveInt("CurrentLifes");
        return CurrentLifes.Get();
    }

    public static string GetLifesCountStatus() {
        // The rich-text color tags show the count in red when no lives remain.
        if (CurrentLifes.Get() <= 0) {
            return "<color=#ff0000c0>" + CurrentLifes.Get() + "</color><color=#ffffffc0>/" + MaxLifeCount.Get() + "</color>";
        } else {
            return CurrentLifes.Get() + "<color=#ffffffc0>/" + MaxLifeCount.Get() + "</color>";
        }
    }

    public static int GetCurrentLifes() {
        // Reloads from PlayerPrefs and uses MaxLifeCount as the default, so a fresh install
        // reports full lives.
        CurrentLifes.LoadInt("CurrentLifes", MaxLifeCount.Get());
        return CurrentLifes.Get();
    }

    public static void CalcLifesCount() {
        long CurTime = GetCurrentTimeStamp();
        long CurTimeU = Convert.ToInt64(Mathf.Round(DeviceUptime.GetSystemUptime() / 1000));

        // Uptime is used when it has moved past the saved uptime. Otherwise, for example when
        // uptime has restarted lower than the saved value, the wall clock is used. Each whole
        // period adds one life and advances the chosen timer by exactly one period, and the other
        // timer is re-derived so both stay in step. Example: period 1200, LastRelifeUpTime 1000,
        // CurTimeU 3500. Two passes add 2 lives and leave LastRelifeUpTime at 3400, with 100 s
        // carried toward the next life.
        if (CurTimeU > LastRelifeUpTime) {
            while (CurTimeU - LastRelifeUpTime >= RelifePeriod) {
                LastRelifeUpTime += RelifePeriod;
                LastRelifeTime = CurTime - (CurTimeU - LastRelifeUpTime);
                SaveLongToPref("LastRelifeTime", LastRelifeTime);
                SaveLongToPref("LastRelifeUpTime", LastRelifeUpTime);
                CurrentLifes.Set(CurrentLifes.Get() + 1);
            }
            CurrentTick = CurTimeU;
            LastTick = LastRelifeUpTime;
        } else {
            // The same stepping as above, driven by the wall-clock timestamp; the uptime timer is
            // derived from it.
            while (CurTime - LastRelifeTime >= RelifePeriod) {
                LastRelifeTime += RelifePeriod;
                LastRelifeUpTime = CurTimeU - (CurTime - LastRelifeTime);
                SaveLongToPref("LastRelifeTime", LastRelifeTime);
                SaveLongToPref("LastRelifeUpTime", LastRelifeUpTime);
                CurrentLifes.Set(CurrentLifes.Get() + 1);
            }
            CurrentTick = CurTime;
            LastTick = LastRelifeTime;
        }
        // Periods that pass while lives are full still add lives, so the count is clamped to
        // MaxLifeCount before saving.
        if (CurrentLifes.Get() > MaxLifeCount.Get())
            CurrentLifes.Set(MaxLifeCount.Get());
        CurrentLifes.SaveInt("CurrentLifes");
    }

    public void UpdateLifeVisual() {
        CalcLifesCount();
        // CalcLifesCount must run first so the label and the countdown use the updated count and
        // ticks.
        Lbl_LifesCount.GetComponent<TextMesh>().text = string.Empty + CurrentLifes.Get() + "/" + MaxLifeCount.Get();
        if (CurrentLifes.Get() <= 0)
            Btn_BeginGame.SetActive(false);
        else
            Btn_BeginGame.SetActive(true);
        // With full lives there is nothing to count down, so the timers and the faster-life button
        // are hidden and the countdown math is skipped.
        if (CurrentLifes.Get() >= MaxLifeCount.Get()) {
            Lbl_TimeToNext.SetActive(false);
            Lbl_TimeToAll.SetActive(false);
            Btn_FasterLife.SetActive(false);
            return;
        } else {
            Lbl_TimeToNext.SetActive(true);
            Lbl_TimeToAll.SetActive(true);
            Btn_FasterLife.SetActive(true);
        }


        // Time to the next life, split into hours, minutes and seconds. Example: LastTick 3400,
        // period 1200, CurrentTick 3500 gives 1100 s, which is 0 h 18 m 20 s.
        long Remainder = (LastTick + RelifePeriod - CurrentTick);
        long HH = Remainder / (3600);
        long MM = (Remainder - (HH * (3600))) / 60;
        long SS = Remainder - ((HH * (3600)) + (MM * 60));

        string s = GetFormatedTime(HH, MM, SS);
        if (CurrentLifes.Get() <= 0)
            Lbl_TimeToNext.GetComponent<TextMesh>().text = "<color=#ff0000c0>" + s + "</color>";
        else
            Lbl_TimeToNext.GetComponent<TextMesh>().text = s;

        // Time until lives are full adds one period per missing life. Example: 7 of 10 lives with
        // the ticks above gives 3400 + 3600 − 3500 = 3500 s, which is 58 m 20 s.
        Remainder = (LastTick + (RelifePeriod * (MaxLifeCount.Get() - CurrentLifes.Get()))) - CurrentTick;
        HH = Remainder / (3600);
        MM = (Remainder - (HH * (3600))) / 60;
        SS = Remainder - ((HH * (3600)) + (MM * 60));

        s = GetFormatedTime(HH, MM, SS);
        if (CurrentLifes.Get() <= 0)
            Lbl_TimeToAll.GetComponent<TextMesh>().text = "<color=#ff0000c0>" + s + "</color>";
        else
            Lbl_TimeToAll.GetComponent<TextMesh>().text = s;
    }

    /// <summary>
    /// Leading zero fields are dropped and nothing is zero-padded. For example, 0,18,20 gives
    /// "18:20", 1,5,3 gives "1:5:3", and 0,0,7 gives "7".
    /// </summary>
    public string GetFormatedTime(long HH, long MM, long SS) {
        string s = string.Empty + SS;
        if (MM != 0 || HH != 0)
            s = string.Empty + MM + ":" + s;
        if (HH != 0)
            s = string.Empty + HH + ":" + s;
        return s;
    }

    public static long GetCurrentTimeStamp() {
        DateTime Origine = new DateTime(2010, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        // Whole seconds since the fixed UTC origin, rounded by Convert.ToInt64.
        long timestamp = Convert.ToInt64((DateTime.UtcNow - Origine).TotalSeconds);
        return timestamp;
    }

    public static void SaveLongToPref(string _Key, long _Value) {
        // PlayerPrefs has no long type, so longs are stored as strings and parsed back by
        // LoadLongFromPref.
        PlayerPrefs.SetString(_Key, _Value.ToString());
    }

    public static long LoadLongFromPref(string _Key, long _Default) {
        return Convert.ToInt64(PlayerPrefs.GetString(_Key, _Default.ToString()));
    }
    #endregion
}
