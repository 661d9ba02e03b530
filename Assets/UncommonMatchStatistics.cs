/// <summary>
/// Per-match counters of shots, misses, on-target shots, goals and saves.
/// </summary>
public class UncommonMatchStatistics
{
    public int Shots { get; set; }
    public int Missed { get; set; }
    public int OnTarget { get; set; }
    public int Goals { get; set; }
    public int Saves { get; set; }
}
