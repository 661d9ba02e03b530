/*
 * Serializable cup statistics type that adds nothing to CompetitionStatistics.
 */
using System;

[Serializable]
public class CupStatistics : CompetitionStatistics
{
    
}
