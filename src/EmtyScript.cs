/*
 * Game-scene helper that publishes its GameManager through the static gm, which
 * GameConfig.StartGame later activates. It also runs the quit dialog together with its banner,
 * interstitial ad and click sounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmtyScript : MonoBehaviour {
    public static GameManager gm;
    public GameManager gmP;

    public GameObject quitPanel;

	// Use this for initialization
	void Start () {
        // gm is static so GameConfig can reach this scene's manager; Quit_Yes sets it back to
        // null.
        gm = gmP;
        if (!AdmobMIRETRA_Interstitial._isAdLoaded()) {
            AdmobMIRETRA_Interstitial._loadInterstitialAd();
        }
	}

    public void QUIT_BUTTON() {
        GameConfig.instance.audioS.Stop();
        GameConfig.ButtonClickSound();
        quitPanel.SetActive(true);
        AdmobMIRETRA._showBanner();
    }

    public void Quit_Yes() {
        GameConfig.instance.audioS.loop = false;
        GameConfig.instance.audioS.Stop();
        // Cancels every pending AckLoop call on GameConfig.instance, so the heartbeat ends
        // together with the game.
        GameConfig.instance.CancelInvoke("AckLoop");
        GameConfig.ButtonClickSound();
        if (GameConfig.instance.gameMode == GameMode.Online) {
            GameConfig.instance.leaveGame();
        } else {
            GameConfig.instance.Reset();
        }
        gm = null;
        GameManager.instance = null;

        // When ActiveAI is saved as 1 the interstitial is skipped; both paths load scene 1.
        if (PlayerPrefs.GetInt("ActiveAI", -1) == 1) {
            SceneManager.LoadScene(1);
        } else {
            AdmobMIRETRA_Interstitial._showInterstitialImmediately();
            SceneManager.LoadScene(1);
        }
    }

    public void Quit_No() {
        AdmobMIRETRA._hideBanner();
        GameConfig.ButtonClickSound();
        quitPanel.SetActive(false);
    }

    public void ClickSound() {
        GameConfig.ButtonClickSound();
    }
}
