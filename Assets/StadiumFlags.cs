/*
 * Loads one texture per team and applies it to every renderer in that side's list; Awake publishes
 * the latest instance through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class StadiumFlags : MonoBehaviour {
    public static StadiumFlags Instance;

    [SerializeField] private List<MeshRenderer> _homeTeamFlagHolders;
    [SerializeField] private List<MeshRenderer> _guestTeamFlagHolders;

    public void SetTeamFlags(int homeTeam, int guestTeam) {
        SetFlags(homeTeam, _homeTeamFlagHolders);
        SetFlags(guestTeam, _guestTeamFlagHolders);
    }

    private void SetFlags(int teamId, IList<MeshRenderer> teamFlagHolders) {
        Texture2D flag = GetCountryFlag(teamId);

        for (int i = 0; i < teamFlagHolders.Count; i++) {
            teamFlagHolders[i].material.mainTexture = flag;
        }
    }

    private Texture2D GetCountryFlag(int teamId) {
        // Team 7 loads Flags/Flag_7; a missing or non-texture asset yields null, which clears each
        // renderer's material texture.
        return Resources.Load("Flags/Flag_" + teamId) as Texture2D;
    }

    void Awake() { Instance = this; }
}
