/*
 * A waiting scene that frees unused assets, then two seconds later either plays its sound, reports
 * a "Level" event and loads MainMenuUI.NextSceneName, or loads "mainmenu".
 */
using UnityEngine;
using System.Collections;

public class dummyScene : MonoBehaviour 
{	
	IEnumerator Start()
	{
		MyDebug.Log("Dummy / Wait Scene starts loading");
		
		yield return Resources.UnloadUnusedAssets();
		
		Invoke("LoadNextScene", 2.0f);
	}
	
	void LoadNextScene()
	{	
		if (MainMenuUI.IsDummyScene)
		{
			if (PlayerTruck.IsSound)
			{
				gameObject.audio.mute = !PGS.PlayerProgress.IsSFX;					
			}
			else
			{
				gameObject.audio.mute = true;
			}
			
			gameObject.audio.volume = PGS.PlayerProgress.SFXVolume;
			
			GS.PlaySound(gameObject.audio);
			
			// The shared PGS.FuseAPIData dictionary is cleared first so that earlier entries are
			// not sent with this event.
			PGS.FuseAPIData.Clear();
            PGS.FuseAPIData.Add("Played", MainMenuUI.NextSceneName);
            FuseAPI.RegisterEvent("Level", PGS.FuseAPIData);
			
 			Application.LoadLevel(MainMenuUI.NextSceneName);	
		}
		else
		{
			Application.LoadLevel("mainmenu");
		}
	}
}
