/*
 * Keeps a UI text showing the player's currency, refreshing it on enable and whenever
 * PlayerStatisticsHandler reports a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyView : MonoBehaviour
{
    [SerializeField]
    private Text _currencyValue;

    /// <summary>
    /// Subscribed from Awake until OnDestroy, so changes reach the text even while the object is
    /// disabled.
    /// </summary>
    private void Awake()
    {
        PlayerStatisticsHandler.OnCurrencyCountChanged += SetCurrencyValue;
    }

    private void OnEnable()
    {
        SetCurrencyValue();
    }

    private void OnDestroy()
    {
        PlayerStatisticsHandler.OnCurrencyCountChanged -= SetCurrencyValue;
    }

    private void SetCurrencyValue()
    {
        _currencyValue.text = PlayerStatisticsHandler.GetCurrencyCount().ToString();
    }
}
