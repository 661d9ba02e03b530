/*
 * One row of a group table: setters write a team's position, icon, name and results into
 * Inspector-assigned UI elements, and Highlight and UnHighlight toggle an emphasized look for the
 * row. Highlighting recolors and enlarges the listed text fields, scales the icon up and shows a
 * background, using colors, sizes and the scale factor from OldUIController.Instance.
 * IsHighlighted keeps the two calls paired so each change is applied and undone once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TeamInGroupView : IHighlightable
{
    /// <summary>
    /// Has a public setter: setting it directly makes Highlight or UnHighlight skip their work,
    /// leaving fonts and icon out of step with the flag.
    /// </summary>
    public bool IsHighlighted { get; set; }               
                                                          
    [SerializeField]                                      
    private Text _positionHolder;                         
                                                          
    [SerializeField]                                      
    private Image _iconHolder;                            
                                                          
    [SerializeField]                                      
    private Text _nameHolder;                             
                                                          
    [SerializeField]                                      
    private Text _matchesHolder;                          
                                                          
    [SerializeField]                                      
    private Text _winsHolder;                             
                                                          
    [SerializeField]                                      
    private Text _drawsHolder;                            
                                                          
    [SerializeField]                                      
    private Text _losesHolder;                            
                                                          
    [SerializeField]                                      
    private Text _pointsHolder;                           

    [SerializeField]
    private GameObject _highlightedBackground;            

    [SerializeField]
    private Text[] _highlightableTextHolders;

    public void SetPosition(int position)
    {
        _positionHolder.text = position.ToString();
    }

    public void SetIcon(Sprite icon)
    {
        _iconHolder.sprite = icon;
    }

    public void SetName(string name)
    {
        _nameHolder.text = name;
    }

    public void SetMatches(int matches)
    {
        _matchesHolder.text = matches.ToString();
    }

    public void SetWins(int wins)
    {
        _winsHolder.text = wins.ToString();
    }

    public void SetDraws(int draws)
    {
        _drawsHolder.text = draws.ToString();
    }

    public void SetLoses(int loses)
    {
        _losesHolder.text = loses.ToString();
    }

    public void SetPoints(int points)
    {
        _pointsHolder.text = points.ToString();
    }

    public void Highlight(int index)
    {
        // Without this guard a second call would add the font size delta again, e.g. a 20-point
        // font with a delta of 4 growing to 24 and then 28.
        if (IsHighlighted)
        {
            return;
        }

        for (int i = 0; i < _highlightableTextHolders.Length; i++)
        {
            HighlightField(_highlightableTextHolders[i]);
        }

        HighlightIcon(_iconHolder);
        _highlightedBackground.SetActive(true);
        IsHighlighted = true;
    }

    public void UnHighlight(int index)
    {
        if (!IsHighlighted)
        {
            return;
        }

        for (int i = 0; i < _highlightableTextHolders.Length; i++)
        {
            UnHighlightField(_highlightableTextHolders[i]);
        }
                                      
        UnHighlightIcon(_iconHolder);  
        _highlightedBackground.SetActive(false);
        IsHighlighted = false;
    }

    private void HighlightField(Text field)
    {
        field.color = OldUIController.Instance.HighlightColor;
        // Undone by the matching subtraction, so the delta must stay the same between Highlight
        // and UnHighlight.
        field.fontSize += OldUIController.Instance.HighlightFontSizeDelta;
    }

    private void UnHighlightField(Text field)
    {
        field.color = OldUIController.Instance.DefaultColor;
        field.fontSize -= OldUIController.Instance.HighlightFontSizeDelta;
    }

    private void HighlightIcon(Image icon)
    {
        var currentScale = icon.rectTransform.localScale;
        var factor = OldUIController.Instance.HighlightIconScaleFactor;
        // Multiplies the current scale, so an icon at 1 with factor 1.2 becomes 1.2; the
        // two-argument Vector3 sets z to 0.
        icon.rectTransform.localScale = new Vector3(currentScale.x * factor,
                                                    currentScale.y * factor);
    }

    private void UnHighlightIcon(Image icon)
    {
        // Resets to 1 rather than dividing by the factor, so the icon ends at unit scale whatever
        // its scale before highlighting.
        icon.rectTransform.localScale = new Vector3(1f, 1f);
    }
}
