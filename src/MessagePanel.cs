/*
 * Runs the chat panel in online matches and hides it in every other mode. In online mode it
 * registers as the shared instance, which MMessage uses to deliver incoming chat. Sent and
 * received lines are prepended to one text log, so the newest line is on top. The isClose flag
 * tells a minimised panel, which reopens on the next incoming message, apart from a closed one,
 * which stays shut.
 */
using UnityEngine;
using UnityEngine.UI;
using Poke;

public class MessagePanel : MonoBehaviour
{
	public static MessagePanel instance;

	public EasyTween et;
	public GameObject ChatBtn;
	public GameObject ChatPanel;
	public GameObject BtnPanel;

	public Text messText;
	public InputField inputText;

	private string myName;

	public bool isClose = false;

	void Start()
	{
		if(GameConfig.instance.gameMode != GameMode.Online)
		{
			gameObject.SetActive (false);
			ChatBtn.SetActive (false);
		}
		else
		{
			instance = this;
			// Font size steps with screen height: 1080 gives 40, 720 gives 30 and 480 gives 20.
			if (Screen.height != 0)
			{
				if (Screen.height > 1000)
					messText.fontSize = 40;
				else if (Screen.height > 700)
					messText.fontSize = 30;
				else
					messText.fontSize = 20;
			}

			myName = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf ().DisplayName;
		}
	}


	public void OppoChatUpdate(string mess)
	{
		GameConfig.ButtonClickSound ();
		messText.text = " [" + GameConfig.oppoName + "]: " + mess + "\n" + messText.text;

		if (!isClose)
			OpenPanel ();
	}

	public void SendChat()
	{
		GameConfig.ButtonClickSound ();
		if (inputText.text != string.Empty)
		{
			MMessage.Send_ChatMessage (inputText.text);

			messText.text = " [" + myName + "]: " + inputText.text + "\n" + messText.text;
			inputText.text = string.Empty;
		}
	}

	public void MiniPanel()
	{
		GameConfig.ButtonClickSound ();
		isClose = false;
		ChatBtn.SetActive (true);
		if (et.IsObjectOpened ())
			et.OpenCloseObjectAnimation ();
	}

	public void ClosePanel()
	{
		GameConfig.ButtonClickSound ();
		isClose = true;
		ChatBtn.SetActive (true);
		if (et.IsObjectOpened ())
			et.OpenCloseObjectAnimation ();
	}

	public void OpenPanel()
	{
		GameConfig.ButtonClickSound ();
		ChatBtn.SetActive (false);
		// OpenCloseObjectAnimation toggles the panel, so the open state is checked first to avoid
		// closing a panel that is already open.
		if (!et.IsObjectOpened ())
			et.OpenCloseObjectAnimation ();
	}
}
