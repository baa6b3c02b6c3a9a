/*
 * Drives the main menu. It switches between the main, single-player, online, rating and quit
 * panels, writes the chosen mode, colour and AI level into GameConfig, and loads the game scene.
 * Start handles a pending invitation and the rating prompt. Update maps Escape to the matching
 * back action. Single_Loadsave restores a saved single-player game from PlayerPrefs and then loads
 * its own scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class PannelManager : MonoBehaviour
{
	public GameObject mainPanel;
	public GameObject singlePanel;
	public GameObject onlinePanel;
	public GameObject ratePanel;
	public GameObject quitPanel;

	/// <summary>
	/// Limits BinaryFormatter to SaveGameState. Any other type name in the stream makes
	/// deserialisation throw SerializationException, and Single_Loadsave does not catch it.
	/// </summary>
	private sealed class SaveGameBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(SaveGameState).FullName)
				return typeof(SaveGameState);
			throw new SerializationException ("Unexpected type in saved game");
		}
	}

	//----------------------------------------------------------------------------------------------
	//In the case the client was invited to a game
	//----------------------------------------------------------------------------------------------
	void Start()
	{
		// With auto-accept on, the invitation is accepted at once. Otherwise the inviter's name is
		// stored for the chat labels and the invitation panel lets the player decide.
		if (GameConfig.mHasInvitation)
		{
			if (GameConfig.mAutoAccept)
			{
				GameConfig.instance.doAcceptInvitation ();
			}
			else
			{
				GameConfig.oppoName = GameConfig.instance.mIncomingInvite.Inviter.DisplayName;
				GameConfig.instance.inviPanel.gameObject.SetActive (true);
			}
		}

		AdmobMIRETRA._showBanner ();

		// The rating prompt appears once PlayTime exceeds 1 while IsRated still reads -1, the
		// default returned for a missing key.
		if (PlayerPrefs.GetInt ("PlayTime", 0) > 1 && 
			PlayerPrefs.GetInt("IsRated", -1) == -1)
			ratePanel.SetActive (true);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			// Escape closes the topmost layer first: the single-player panel, then the wc panel's
			// cancel action or the online panel, then the rating panel. Only from the bare main
			// menu does it open the quit prompt.
			if(singlePanel.activeSelf)
				Single_GoBack();
			else if(onlinePanel.activeSelf)
			{
				if (GameConfig.instance.wc.pannel.activeSelf)
					GameConfig.instance.wc.cancelButton ();
				else
					Online_GoBack();
			}
			else if(ratePanel.activeSelf)
				ratePanel.SetActive (false);
			else
				Quit_Game ();
		}
	}

	public void Main_Single()
	{
		GameConfig.ButtonClickSound();
		GameConfig.instance.gameMode = GameMode.Single;
		mainPanel.SetActive(false);
		singlePanel.SetActive(true);
	}
	public void Single_Easy()
	{
		GameConfig.PlayClickSound ();
		GameConfig.instance.myColor = ChessPieceColor.White;
		GameConfig.instance.aiLevel = AILevel.Easy;
		SceneManager.LoadScene ("Main");
	}

	public void Single_Moderate()
	{
		GameConfig.PlayClickSound ();
		GameConfig.instance.myColor = ChessPieceColor.White;
		GameConfig.instance.aiLevel = AILevel.Moderate;
		SceneManager.LoadScene ("Main");
	}

	public void Single_Hard()
	{
		GameConfig.PlayClickSound ();
		GameConfig.instance.myColor = ChessPieceColor.White;
		GameConfig.instance.aiLevel = AILevel.Hard;
		SceneManager.LoadScene ("Main");
	}

	public void Single_Loadsave()
	{
		GameConfig.PlayClickSound ();

		string saveString = PlayerPrefs.GetString ("savedgame", string.Empty);

		// An empty string means no save exists. A saved value is Base64 text of a SaveGameState
		// stream. Its AI level is restored, while the colour is always set to White.
		if (saveString != string.Empty) 
		{
			byte[] bytes = Convert.FromBase64String (saveString);
			MemoryStream memStream = new MemoryStream ();
			BinaryFormatter binForm = new BinaryFormatter ();
			binForm.Binder = new SaveGameBinder ();
			// The stream is rewound after writing so that Deserialize starts at the first byte.
			memStream.Write (bytes, 0, bytes.Length);
			memStream.Seek (0, SeekOrigin.Begin);
			SaveGameState gs = (SaveGameState)binForm.Deserialize (memStream);

			GameConfig.instance.aiLevel = (AILevel)gs._aiLevel;
			GameConfig.instance.myColor = ChessPieceColor.White;
			GameState gsLocal = new GameState (gs);
			GameConfig.instance.savedGame = gsLocal;

			//Load scene Main but different script
			SceneManager.LoadScene ("MainSave");
		} 
		else 
		{
			Toast.showText ("No saved found");	
		}
	}

	public void Single_GoBack()
	{
		GameConfig.ButtonClickSound();
		singlePanel.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void Two_Player()
	{
		GameConfig.PlayClickSound ();
		GameConfig.instance.gameMode = GameMode.TwoPlayers;
		SceneManager.LoadScene ("Main");
	}

	public void Play_Online()
	{
		GameConfig.ButtonClickSound();
		// GameConfig is reset on every press, before the sign-in check.
		GameConfig.instance.Reset ();

		if (Social.localUser.authenticated)
		{
			mainPanel.SetActive(false);
			onlinePanel.SetActive(true);
		}
		else
		{
			// Authentication finishes asynchronously, and the online panel opens only in the
			// callback on success.
			Social.localUser.Authenticate((bool success) => {
				if (!success)
				{
					Toast.showText("Play Games: Logon Fail");
				}
				else
				{
					mainPanel.SetActive(false);
					onlinePanel.SetActive(true);
				}
			});
		}
	}

	public void Online_Inbox()
	{
		GameConfig.ButtonClickSound();
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(GameConfig.instance);
	}

	public void Online_Signout()
	{
		GameConfig.ButtonClickSound();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
		Online_GoBack ();
		Toast.showText ("Signed Out");
	}

	public void Online_Leaderboard()
	{
		GameConfig.ButtonClickSound();
		GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI ("YOUR_LEADERBOARD_ID");
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}

	public void Online_Random()
	{
		GameConfig.PlayClickSound();
		GameConfig.instance.CreateQuickMatch();
	}

	public void Online_Invite()
	{
		GameConfig.ButtonClickSound();
		GameConfig.instance.CreateInviteMatch();
	}

	public void Online_GoBack()
	{
		GameConfig.ButtonClickSound();
		mainPanel.SetActive(true);
		onlinePanel.SetActive(false);
	}

	public void QuitNow()
	{
		GameConfig.PlayClickSound ();
		Application.Quit();
	}

	public void CancelQuit()
	{
		GameConfig.ButtonClickSound();
		quitPanel.SetActive(false);
	}

	public void Quit_Game()
	{
		GameConfig.ButtonClickSound();
		quitPanel.SetActive(true);
	}
}
