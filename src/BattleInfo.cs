/*
 * Pairs two VSInfo entries for a match, each created with an empty string and zero. It serializes
 * them into a dictionary that holds each side's own dictionary under "A" and "B".
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleInfo 
{
    public VSInfo teamA;
    public VSInfo teamB;

	public BattleInfo()
    {
        teamA = new VSInfo(string.Empty, 0);
        teamB = new VSInfo(string.Empty, 0);
    }

    public Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>() {
            {"A", teamA.ToDictionary() },
            {"B", teamB.ToDictionary() },
        };
    }
}
