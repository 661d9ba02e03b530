/*
 * Central lookup for UI content. Sprites and textures are loaded from Resources by a folder prefix
 * plus a team id, country id, item id or country name. Team and country names come from the
 * database lists held by ApplicationController. Resources.Load returns null when no asset exists
 * at the path, so unknown ids yield null.
 */
using System.Linq;

using UnityEngine;

using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;


namespace Assets.Content.Scripts.Core.UI
{
    public class ContentProvider : MonoBehaviour
    {
        public Sprite GetTeamIcon(int teamId)
        {
            // Example: teamId 12 loads the sprite at Resources path "Icons/12".
            return Resources.Load<Sprite>("Icons/" + teamId);
        }

        public Sprite GetCountryFlag(string countryName)
        {
            return Resources.Load<Sprite>("UICountryFlags/" + countryName);
        }

        public Sprite GetCountryFlag(int countryId)
        {
            return Resources.Load<Sprite>("UICountryFlags/" + countryId);
        }

        //Local Models
        public Texture GetPlayerModelTexture(int teamId)
        {
            return Resources.Load<Texture>("Uniform/Player/" + teamId);
        }

        public Texture GetPlayerBootsTexture(int id)
        {
            return Resources.Load<Texture>("Uniform/Boots/" + id);
        }

        public Texture GetPlayerSkinTexture(int id)
        {
            return Resources.Load<Texture>("Uniform/Skin/" + id);
        }

        public Texture GetGoalkeeperModelTexture(int teamId)
        {
            return Resources.Load<Texture>("Uniform/Goalkeeper/" + teamId);
        }

        /// <summary>
        /// Names are copied in TeamsList order, so index i of the result matches TeamsList[i].
        /// </summary>
        public string[] GetTeamNamesArray()
        {
            var teamNames = new string[ApplicationController.Instance.DataBaseHolder.TeamsList.Count];

            for(int i = 0; i < teamNames.Length; i++)
            {
                teamNames[i] = ApplicationController.Instance.DataBaseHolder.TeamsList[i].Name;
            }

            return teamNames;
        }

        public CountrysList[] GetCountriesArray()
        {
            return ApplicationController.Instance.DataBaseHolder.CountrysList.ToArray();
        }

        /// <summary>
        /// Unlike GetTeamName, this uses the Find result directly, so countryId must exist in
        /// CountrysList.
        /// </summary>
        public string GetCountryName(int countryId)
        {
            var currentCountry = ApplicationController.Instance.DataBaseHolder.CountrysList.Find(v => v.countryId == countryId);

            return currentCountry.name;
        }

        public string GetTeamName(int teamId)
        {
            // Starts empty so that an unknown teamId returns an empty string after the error is
            // logged.
            string teamName = string.Empty;
            var currentTeam = ApplicationController.Instance.DataBaseHolder.TeamsList.Find(v => v.TeamId == teamId);

            if(currentTeam != null)
            {
                teamName = currentTeam.Name;
            }
            else
            {
                Debug.Log(string.Format("[{0}][GetTeamName]ERROR:D currentTeam is null!", this.GetType().Name));
            }

            return teamName;
        }
    }
}
