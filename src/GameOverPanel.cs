/*
 * Builds the end-of-game screen when it is first enabled, reading the result, move count and time
 * from GameManager.instance. Two-player games name the winning colour, while other modes show
 * Victory, Defeat or Draw against GameConfig's myColor, with a matching colour and sound. Online
 * quick-match wins post a score unless the ActiveAI preference is 1. The OK button leaves or
 * resets the match, drops the manager reference and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
	public Color winColor;
	public Color loseColor;
	public Color drawColor;
	
	public Text title;
	public Text move;

	public AudioClip winSound;
	public AudioClip loseSound;
	public AudioClip drawSound;

	/// <summary>
	/// Runs on the first frame the panel is active, which doEndGame triggers after setting the
	/// result.
	/// </summary>
	void Start()
	{
		//cancel ack
		GameConfig.instance.CancelInvoke("AckLoop");

		if(GameConfig.instance.gameMode == GameMode.TwoPlayers)
		{
			//change title
			if(GameManager.instance.g_result == EndGame.BlackWin)
			{
				title.text = "B l a c k  W i n";
				GameConfig.instance.audioS.PlayOneShot(winSound);
			}
			else if(GameManager.instance.g_result == EndGame.WhiteWin)
			{
				title.text = "W h i t e  W i n";
				GameConfig.instance.audioS.PlayOneShot(winSound);
			}
			else
			{
				title.text = "D r a w";
				GameConfig.instance.audioS.PlayOneShot(drawSound);
			}
		}
		else
		{
			// Draw is the default; the branches below replace it for a win or loss.
			title.text = "D r a w";
			title.color = drawColor;
			
			if(GameManager.instance.g_result == EndGame.BlackWin)
			{
				if(GameConfig.instance.myColor == ChessPieceColor.Black)
				{
					title.color = winColor;
					title.text = "V i c t o r y";
					GameConfig.instance.audioS.PlayOneShot(winSound);
				}
				else
				{
					title.color = loseColor;
					title.text = "D e f e a t";
					GameConfig.instance.audioS.PlayOneShot(loseSound);
				}
			}
			else if(GameManager.instance.g_result == EndGame.WhiteWin)
			{
				if(GameConfig.instance.myColor == ChessPieceColor.White)
				{
					title.color = winColor;
					title.text = "V i c t o r y";
					GameConfig.instance.audioS.PlayOneShot(winSound);
				}
				else
				{
					title.color = loseColor;
					title.text = "D e f e a t";
					GameConfig.instance.audioS.PlayOneShot(loseSound);
				}
			}
			else
			{
				GameConfig.instance.audioS.PlayOneShot(drawSound);
			}
		}

		// Total time is the seconds doEndGame measured from the game's start.
		move.text = "t o t a l  m o v e : " + GameManager.instance.moveNum + "\nt o t a l  t i m e : " + GameManager.instance.gameTime + "s";

		//ranking
		GameConfig.instance.gameTime = GameManager.instance.gameTime;
		
		// A score is posted only when the local colour won.
		if(GameConfig.instance.gameMode == GameMode.Online && GameConfig.instance.isQuickMatch)
		{
			//only count in normal online mode
			if(PlayerPrefs.GetInt("ActiveAI", -1) == 1)
				return;
			
			//post score
			if(GameManager.instance.g_result == EndGame.WhiteWin && GameConfig.instance.myColor == ChessPieceColor.White)
			{
				GameConfig.instance.postScore();
			}
			else if(GameManager.instance.g_result == EndGame.BlackWin && GameConfig.instance.myColor == ChessPieceColor.Black)
			{
				GameConfig.instance.postScore();
			}
		}
	}

	public void OnOkClick()
	{
		GameConfig.ButtonClickSound();
		
		if(GameConfig.instance.gameMode == GameMode.Online)
		{
			GameConfig.instance.leaveGame();
		}
		else
		{
			GameConfig.instance.Reset();
		}

		//clear static instance
		GameManager.instance = null;
		
		//back to main menu
		if(PlayerPrefs.GetInt("ActiveAI", -1) == 1)
		{
			// With ActiveAI set to 1, the interstitial is skipped.
			SceneManager.LoadScene(1);
		}
		else
		{
			AdmobMIRETRA_Interstitial._showInterstitialImmediately();
			SceneManager.LoadScene(1);
		}
	}
}
