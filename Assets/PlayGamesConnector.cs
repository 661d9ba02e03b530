using UnityEngine;
using GooglePlayGames;
using Assets.Content.Scripts.System;

public class PlayGamesConnector : MonoBehaviour
{
	public void Initialize ()
	{
		Activate ();
		DoSignIn ();
	}

	private void Activate ()
	{
		#if UNITY_ANDROID
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
		#endif
	}

	private void DoSignIn ()
	{
		Social.localUser.Authenticate (success => 
		{
			if (success)
			{
				Debug.Log ("Authentification succeded!");
				ApplicationController.Instance.ServerProvider.AddNewId(string.Empty, Social.localUser.userName);
			}
		});
	}
}
