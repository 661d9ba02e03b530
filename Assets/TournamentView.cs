/*
 * Inspector-wired widgets for one tournament card: setters fill its title, result icon, unlock
 * price and reward, and toggle the lock panel, play button and unlock button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TournamentView
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Image _resultIcon;

    [SerializeField]
    private Text _priceToUnlock;

    [SerializeField]
    private Text _reward;

    [SerializeField]
    private GameObject _lockedPanel;

    [SerializeField]
    private Button _playButton;

    [SerializeField]
    private Button _unlockButton;

    public void SetTitle(string title)
    {
        _title.text = title;
    }

    public void SetResultIcon(Sprite sprite)
    {
        _resultIcon.sprite = sprite;
    }

    public void SetPrice(int price)
    {
        _priceToUnlock.text = price.ToString();
    }

    public void SetReward(int reward)
    {
        _reward.text = reward.ToString();
    }

    /// <summary>
    /// The result icon and the locked panel are shown in turn, never together.
    /// </summary>
    public void SetLockedPanelActive(bool state)
    {
        _resultIcon.gameObject.SetActive(!state);
        _lockedPanel.SetActive(state);
    }

    /// <summary>
    /// Each button is hidden by deactivating its whole GameObject, not by disabling interaction.
    /// </summary>
    public void SetPlayButtonState(bool state)
    {
        _playButton.gameObject.SetActive(state);
    }

    public void SetUnlockButtonState(bool state)
    {
        _unlockButton.gameObject.SetActive(state);
    }
}
