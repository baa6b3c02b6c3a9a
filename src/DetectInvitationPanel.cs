/*
 * Shows the inviting opponent's name, stored in GameConfig.oppoName, when the panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectInvitationPanel : MonoBehaviour
{
    public Text oppo_name;

    void Start()
    {
        oppo_name.text = GameConfig.oppoName;
    }
}
