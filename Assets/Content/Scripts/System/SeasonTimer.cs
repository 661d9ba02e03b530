/*
 * Counts down to the end of the season and stays alive across scene loads as a static Instance.
 * Initialize must be called first: it subscribes to the reload event, converts the stored end time
 * into seconds and starts the countdown coroutine. At zero, game mode only raises SeasonEnded, and
 * other modes request new season data. When the reload event fires, ResetTimer shows the
 * season-completed screen and starts a new countdown.
 */
using Assets.Content.Scripts.Core.UI.Screens;
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
  public class SeasonTimer : MonoBehaviour
  {
    public static SeasonTimer Instance;
    private int _days;
    private int _hours;
    private int _minutes;
    private int _seconds;
    private bool _seasonEnded;

    public bool SeasonEnded
    {
      get
      {
        return this._seasonEnded;
      }
    }

    public void Initialize()
    {
      SeasonTimer.Instance = this;
      UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
      this.SignEvents();
      this.UpdateTimerValues();
      this.StartTimer();
    }

    public void FinilizeTimer()
    {
      this.SendSeasonsDataUpdateRequest();
    }

    private void OnDestroy()
    {
      this.UnSignEvents();
    }

    private void SignEvents()
    {
      // ResetTimer runs when the season data reload has the finalists, which closes the loop
      // started by SendSeasonsDataUpdateRequest.
      Singleton<EventsHolder>.Instance.ReloadSeasonFinalDataEvent += this.ResetTimer;
    }

    private void UnSignEvents()
    {
      // A new delegate with the same target and method equals the one added, so this removal
      // works.
      Singleton<EventsHolder>.Instance.ReloadSeasonFinalDataEvent -= this.ResetTimer;
    }

    private void ResetTimer()
    {
      this._seasonEnded = false;
      Singleton<ApplicationController>.Instance.UiController.ShowScreen(ScreenType.SeasonCompletedScreen);
      this.UpdateTimerValues();
      this.StartTimer();
    }

    private void UpdateTimerValues()
    {
      this._days = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime.Days;
      this._hours = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime.Hours;
      this._minutes = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime.Minutes;
      // Only days, hours and minutes count. For example, 1 day, 2 hours and 3 minutes gives 86400
      // + 7200 + 180 = 93780 seconds.
      this._seconds = this._minutes * 60 + this._hours * 60 * 60 + this._days * 24 * 60 * 60;
    }

    private void StartTimer()
    {
      this.StartCoroutine(this.TimerCoroutine());
    }

    private IEnumerator TimerCoroutine()
    {
      // If the total is zero or negative, the loop is skipped and the end-of-season branch runs at
      // once.
      while (this._seconds > 0)
      {
        yield return new WaitForSeconds(1f);
        --this._seconds;
      }
      // In game mode, no request is sent. The flag waits for a caller to read SeasonEnded and call
      // FinilizeTimer.
      if (ApplicationController.IsGame)
        this._seasonEnded = true;
      else
        this.SendSeasonsDataUpdateRequest();
    }

    private void SendSeasonsDataUpdateRequest()
    {
      Debug.Log(string.Format("[{0}][ReloadSeasonFinalData]Enter Method", this.GetType().Name));
      Singleton<ApplicationController>.Instance.ServerProvider.ReloadSeasonFinalData();
    }
  }
}
