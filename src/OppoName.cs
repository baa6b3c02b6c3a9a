/*
 * Shows the opponent's display name online and copies it to GameConfig.oppoName for the chat
 * labels. It compares the hash code of the local participant with that of the first connected
 * participant and takes the other of the first two, so it needs at least two connected
 * participants.
 */
using UnityEngine;
using UnityEngine.UI;

public class OppoName : MonoBehaviour
{
	public Text oppoName;

	void Start()
	{
		if(GameConfig.instance.gameMode != GameMode.Online)
		{
			gameObject.SetActive (false);
		}
		else
		{
			int myID = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf ().GetHashCode ();
			int firstID = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants () [0].GetHashCode ();

			if (myID == firstID)
				oppoName.text = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants () [1].DisplayName;
			else
				oppoName.text = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants () [0].DisplayName;

			GameConfig.oppoName = oppoName.text;
		}
	}
}
