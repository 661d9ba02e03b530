/*
 * Serializable record of the player's lifetime counters, currency and current cup and league
 * tournaments, saved and loaded whole by PlayerStatisticsHandler.
 */
using System;

[Serializable]
public class PlayerStatistics
{
    public int TotalScore;
    public int Participations;
    public int ScoredGoals;
    public int MatchVictories;
    public int TournamentVictories;
    public int SecondPlaces;
    public int Shots;
    public int Misses;
    public int Accuracy;
    public int Points;
    public int CurrencyCount;

    public Tournament CurrentCupTournament;
    public Tournament CurrentLeageTournament;
}
