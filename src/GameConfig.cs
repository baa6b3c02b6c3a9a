/*
 * Keeps one configuration and multiplayer object alive across scenes; it is created in scene 0,
 * where it sets up Google Play Games and signs in silently. For online play it answers the
 * real-time room callbacks. After a room connects, each side sends a random number, and judgeColor
 * picks the colours and loads scene 2. Then setMyModel and setOppoModel start the game once both
 * sides have chosen a model. AckLoop exchanges heartbeats and ends the game after repeated
 * silence, as a peer disconnect also does. postScore updates a saved running average of gameTime
 * and reports a leaderboard score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using System.Collections.Generic;

public class GameConfig : MonoBehaviour, RealTimeMultiplayerListener {

    /// <summary>
    /// Set by Start in scene 0; the static sound helpers and other scripts reach the settings
    /// through it.
    /// </summary>
    public static GameConfig instance;
    public bool mAuthOnStart = true;
    public Invitation mIncomingInvite;
    public AILevel aiLevel = AILevel.Moderate;
    public AudioSource audioS;
    public static bool mHasInvitation = false;
    public static bool mAutoAccept = false;
    public DetectInvitationPanel inviPanel;
    public WaitingCanvas wc;
    /// <summary>
    /// Matchmaking variant passed to both quick games and invitation games.
    /// </summary>
    public static int gameVariant = 1102016;

    /// <summary>
    /// Runs after the silent sign-in. If sign-in succeeds while an invitation that was not
    /// auto-accepted is waiting, it shows the invitation panel and stops the loading screen from
    /// moving on.
    /// </summary>
    private System.Action<bool> mAuthCallback;

    public bool isMeReady = false;
    public bool isOppoReady = false;
    public GameState savedGame;
    public GameMode gameMode;
    public PieceModel whiteModel;
    public PieceModel blackModel;
    public string theOppoName = string.Empty;
    public static string oppoName = "UNKNOWN";

    /// <summary>
    /// Measured in seconds; SavedGameLoaded folds it into the saved average each time a score is
    /// posted.
    /// </summary>
    public int gameTime = 3600;    //1 hour per game

    public ChessPieceColor myColor;
    /// <summary>
    /// isReceivedRandom and createRandom record that the opponent's number and this player's number
    /// exist; judgeColor waits until both are true.
    /// </summary>
    private bool isReceivedRandom = false;
    private bool createRandom = false;
    private int myRandom = -1;
    private int opoRandom = -1;

    public bool isQuickMatch = false;
    public bool isFindingMatch = false;

    public AudioClip btnSound;
    public AudioClip plSound;
    /// <summary>
    /// Decides what SavedGameOpened does with the opened file: false reads it for scoring, and true
    /// commits mData.
    /// </summary>
    private bool mSaving = true;
    private byte[] mData;

    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (SceneManager.GetActiveScene().buildIndex == 0) {
            //call back
            mAuthCallback = (bool success) => {
                if (success) {
                    if (mHasInvitation && !mAutoAccept) {
                        oppoName = mIncomingInvite.Inviter.DisplayName;
                        inviPanel.gameObject.SetActive(true);
                        firstLoadingScript.allowLoading = false;
                    }
                }
            };

            // If an earlier instance exists, its GameObject is destroyed and this one takes its
            // place.
            if (instance != null) {
                Destroy(instance.gameObject);
            }
            instance = this;
            whiteModel = PieceModel.OO;
            blackModel = PieceModel.OO;
            DontDestroyOnLoad(this);
            // Invitations arriving through Play Games are passed to OnInvitationReceived.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .WithInvitationDelegate(OnInvitationReceived)
            .Build();
            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.Activate();

            if (mAuthOnStart == true) {
                // make a silent sign-in
                PlayGamesPlatform.Instance.Authenticate(mAuthCallback, true);
            } else {
                // When no sign-in is attempted, the loading screen may continue straight away.
                firstLoadingScript.allowLoading = true;
            }
        }

    }

    public void setMyModel(PieceModel mdl) {
        // Offline, the local player's model always goes to White. Online, it goes to myColor's
        // side and is sent to the opponent, and the game starts only if the opponent's choice has
        // already arrived.
        if (gameMode == GameMode.Single || gameMode == GameMode.TwoPlayers) {
            whiteModel = mdl;
        } else {
            if (gameMode == GameMode.Online) {
                if (myColor == ChessPieceColor.White) {
                    whiteModel = mdl;
                } else {
                    blackModel = mdl;
                }
                isMeReady = true;
                MMessage.Send_SelectModel(mdl);
                Toast.showTextDebug(mdl.ToString() + " mode:" + gameMode.ToString());
                if (instance.isOppoReady) {
                    //start game
                    instance.StartGame();
                } else {
                    Toast.showText("Waiting for opponent selection..");
                }
            }
        }

    }

    /// <summary>
    /// Mirrors setMyModel for the opponent's choice, so whichever of the two arrives second calls
    /// StartGame.
    /// </summary>
    public void setOppoModel(PieceModel mdl) {
        Toast.showTextDebug(mdl.ToString() + " mode:" + gameMode.ToString());
        if (gameMode == GameMode.Single || gameMode == GameMode.TwoPlayers) {
            blackModel = mdl;
        } else {
            if (gameMode == GameMode.Online) {
                if (myColor == ChessPieceColor.White) {
                    blackModel = mdl;
                } else {
                    whiteModel = mdl;
                }
                isOppoReady = true;
                if (instance.isMeReady) {
                    //start game
                    instance.StartGame();
                }
            }
        }
    }

    public void CreateQuickMatch() {
        // quick-start a game with 1 randomly selected opponent
        wc.showUp();
        wc.waitingText.text = "Quick game, please wait!";
        isQuickMatch = true;
        isFindingMatch = true;
        quickMatch();
    }

    private void quickMatch() {
        // Asks for exactly one opponent, as both the minimum and the maximum.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, (uint)gameVariant, this);

        // Sets a sixty-second search limit, which OnRoomConnected cancels. If the limit is hit and
        // OnLeftRoom follows, a new search starts as long as isFindingMatch is set.
        Invoke("leaveGame", 60);
    }

    public void CreateInviteMatch() {
        // create with invitation screen
        wc.showUp();
        wc.waitingText.text = "Invitation game, please wait!";
        isQuickMatch = false;
        PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1, 1, (uint)gameVariant, this);
    }

    /// <summary>
    /// An auto-accepted invitation is joined at once and holds the loading screen. Any other
    /// invitation records the inviter's name and shows the panel, which leads to doAcceptInvitation
    /// or doDeclineInvitation.
    /// </summary>
    protected void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept) {
        mAutoAccept = shouldAutoAccept;
        mHasInvitation = true;
        mIncomingInvite = invitation;
        if (mAutoAccept) {
            doAcceptInvitation();
            firstLoadingScript.allowLoading = false;
        } else {
            //ask
            oppoName = mIncomingInvite.Inviter.DisplayName;
            inviPanel.gameObject.SetActive(true);
        }
    }

    private void judgeColorTimeOut() {
        leaveGame();
    }

    /// <summary>
    /// Called from OnRoomConnected and from receivedRandom; it runs to the end only on the call
    /// that finds both random numbers present.
    /// </summary>
    public void judgeColor() {
        // Exactly two connected participants are required; any other count leaves the room and
        // returns to scene 1.
        if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants().Count != 2) {
            Toast.showText("Participants number error: " + GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants().Count);
            leaveGame();
            wc.hide();
            SceneManager.LoadScene(1);
            return;
        }

        if (isReceivedRandom == false || createRandom == false) {
            // Each early call schedules a five-second timeout that leaves the room, and the call
            // that completes cancels every pending one.
            Invoke("judgeColorTimeOut", 5);
            return;
        } else {
            CancelInvoke("judgeColorTimeOut");
        }

        // On equal numbers, the participant with the larger hash code takes White. With self at
        // index 0, White needs id1 > id2; otherwise White needs id1 < id2. Equal hash codes abort
        // the match.
        if (myRandom == opoRandom) {
            int selfID = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf().GetHashCode();
            int id1 = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants()[0].GetHashCode();
            int id2 = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants()[1].GetHashCode();
            if (id1 == id2) {
                Toast.showTextDebug("Error judge color");
                leaveGame();
                wc.hide();
                SceneManager.LoadScene(1);
                return;
            }
            if (selfID == id1) {
                if (id1 > id2) {
                    myColor = ChessPieceColor.White;
                } else {
                    myColor = ChessPieceColor.Black;
                }
            } else {
                if (id1 < id2) {
                    myColor = ChessPieceColor.White;
                } else {
                    myColor = ChessPieceColor.Black;
                }
            }
        } else {
            // The larger number takes White: with 500 here and -20 from the opponent, this side is
            // White, and the opponent, seeing -20 < 500, takes Black.
            if (myRandom > opoRandom) {
                myColor = ChessPieceColor.White;
            } else {
                myColor = ChessPieceColor.Black;
            }
        }

        wc.stopCounting();
        wc.hideInitialazing();
        wc.waitingText.text = "Loading Game";
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// If RealTime is not ready yet a retry is scheduled and nothing else is done now.
    /// </summary>
    public void doAcceptInvitation() {
        // Outside scene 0 no retry is scheduled, and the invitation is not accepted.
        if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime == null) {
            if (SceneManager.GetActiveScene().buildIndex == 0) {
                Invoke("doAcceptInvitation", 0.2f);
            }
            return;
        }
        wc.showUp();
        wc.waitingText.text = "Invitation accepted, please wait!";
        inviPanel.gameObject.SetActive(false);
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(mIncomingInvite.InvitationId, this);
        // Marks this as an invitation game, so OnRoomSetupProgress shows the waiting text instead
        // of starting the search countdown.
        isQuickMatch = false;
    }

    public void doDeclineInvitation() {
        Toast.showTextDebug("Invitation declined");
        mHasInvitation = false;
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mIncomingInvite.InvitationId);
    }

    public void OnRoomSetupProgress(float percent) {
        if (wc != null) {
            // The countdown starts only once per search, guarded by isTimeCounting.
            if (isQuickMatch) {
                wc.waitingText.text = "finding opponent";
                if (!wc.isTimeCounting()) {
                    wc.startCounting();
                }
            } else {
                wc.waitingText.text = "waiting for player";
            }
            wc.startInitialazing();
        }
    }

    public void receivedRandom(int random) {
        opoRandom = random;
        isReceivedRandom = true;
        judgeColor();
    }

    public void OnRoomConnected(bool success) {
        // setup
        if (success) {

            // Stops the sixty-second quick-search timeout.
            if (isFindingMatch) {
                CancelInvoke("leaveGame");
            }
            // A connected room answers the invitation, so the menu does not offer it again.
            mHasInvitation = false;

            gameMode = GameMode.Online;
            // Range with int arguments excludes the upper bound, so int.MaxValue itself is never
            // drawn.
            myRandom = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            // The number is sent before createRandom is set; judgeColor goes on only if the
            // opponent's number has also arrived.
            MMessage.Send_RandomNumMessage(myRandom);
            createRandom = true;
            judgeColor();
        } else {
            // A failed connection in scene 0 just lets loading continue; anywhere else it is
            // handled as leaving the room.
            if (SceneManager.GetActiveScene().buildIndex == 0) {
                firstLoadingScript.allowLoading = true;
                return;
            }
            OnLeftRoom();
        }
    }

    public void leaveGame() {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    public void OnLeftRoom() {
        // While a quick search is active, leaving a room for any reason starts another search.
        // Otherwise the waiting UI closes and the settings return to their defaults.
        if (isFindingMatch) {
            CancelInvoke("leaveGame");
            quickMatch();
        } else {
            wc.hide();
            Reset();
        }
    }

    public void OnParticipantLeft(GooglePlayGames.BasicApi.Multiplayer.Participant participant) {
        leaveGame();
    }

    public void OnPeersConnected(string[] participantIds) {
    }

    public void OnPeersDisconnected(string[] participantIds) {
        //another player has left
        Toast.showText(GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetParticipant(participantIds[0]).DisplayName + " has disconnected.");
        // In scene 2, a game still in progress ends at once and the heartbeat stops. The local
        // player's colour wins once moveNum is above 1, and before that the result is a draw; for
        // example, playing Black at moveNum 5 gives BlackWin.
        if (SceneManager.GetActiveScene().buildIndex == 2) {
            if (GameManager.instance == null) {
                leaveGame();
                SceneManager.LoadScene(1);
                return;
            }
            //check game end
            if (GameManager.instance.g_result == EndGame.NoEnd) {
                instance.CancelInvoke("AckLoop");

                if (GameManager.instance.moveNum > 1) {
                    if (instance.myColor == ChessPieceColor.Black) {
                        GameManager.instance.g_result = EndGame.BlackWin;
                    } else {
                        GameManager.instance.g_result = EndGame.WhiteWin;
                    }
                } else {
                    GameManager.instance.g_result = EndGame.DrawGame;
                }

                GameManager.instance.doEndGame(GameManager.instance.g_result);

                leaveGame();
            }
        } else {
            leaveGame();
        }
    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) {
        // Every message, reliable or not and from any sender, goes to MMessage.MessageReceived.
        MMessage.MessageReceived(data);
    }

    /*
       Players are ready to GO
    */

    public void StartGame() {
        Toast.showTextDebug("Start Game");
        // gm is set by EmtyScript.Start, which must have run in the game scene before both models
        // are chosen.
        EmtyScript.gm.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns every match and menu setting, and the heartbeat counters, to its single-player
    /// default; the random numbers are cleared via the flags.
    /// </summary>
    public void Reset() {
        // theOppoName and savedGame keep their values.
        mIncomingInvite = null;
        mHasInvitation = false;
        mAutoAccept = false;
        oppoName = "UNKNOWN";
        isMeReady = false;
        isOppoReady = false;
        gameMode = GameMode.Single;
        aiLevel = AILevel.Moderate;
        whiteModel = PieceModel.OO;
        blackModel = PieceModel.OO;
        myColor = ChessPieceColor.White;
        isReceivedRandom = false;
        createRandom = false;
        isQuickMatch = false;
        isFindingMatch = false;
        ackReceived = true;
        numTimeOut = 0;
    }

    public static void ButtonClickSound() {
        // Both sound helpers go through the static instance and play one-shots, which overlap the
        // current clip instead of replacing it.
        instance.audioS.PlayOneShot(instance.btnSound);
    }

    public static void PlayClickSound() {
        instance.audioS.PlayOneShot(instance.plSound);
    }

    //report score

    public void postScore() {
        // Opening with mSaving false makes SavedGameOpened read the file. The chain then runs
        // through SavedGameLoaded, ReportScore, a second open with mSaving true, the commit and
        // finally SavedGameWritten.
        mSaving = false;
        PlayGamesPlatform.Instance.SavedGame
            .OpenWithAutomaticConflictResolution("avgTimeFN",
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            SavedGameOpened);
    }

    public void SavedGameOpened(SavedGameRequestStatus status,
            ISavedGameMetadata game) {
        // A failed open ends the chain without any message.
        if (status == SavedGameRequestStatus.Success) {
            if (mSaving) {
                string desc = game.Filename;
                if (desc == null || desc.Length == 0) {
                    desc = "avgTimeFN";
                }
                SavedGameMetadataUpdate.Builder builder =
                new SavedGameMetadataUpdate.Builder();

                SavedGameMetadataUpdate updatedMetadata = builder.Build();

                // Writes mData, prepared earlier by SavedGameLoaded, with an empty metadata
                // update.
                PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, mData,
                    SavedGameWritten);
            } else {
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
    }

    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data) {
        if (status == SavedGameRequestStatus.Success) {
            //let's get this user's score
            int avg = 0;
            int games = 0;
            // The file holds two Int32 values, the average and then the game count, in the
            // platform's byte order. Any other length, such as a new empty file, starts from zero.
            if (data.Length == 8) {
                avg = System.BitConverter.ToInt32(data, 0);
                games = System.BitConverter.ToInt32(data, 4);
            }
            // Integer running average: an average of 1800 over 3 games plus 3600 gives (5400 +
            // 3600) / 4 = 2250 over 4 games.
            avg = (avg * games + gameTime)/(games+1);
            games++;
            List<byte> saveGame = new List<byte>();
            saveGame.AddRange(System.BitConverter.GetBytes(avg));
            saveGame.AddRange(System.BitConverter.GetBytes(games));
            mData = saveGame.ToArray();

            // Up to 20 games multiply the gap below 7200 seconds, and beyond 20 the game count is
            // added. For example, 4 games at 2250 score 4 × 4950 = 19800, and 25 games at 2000
            // score 20 × 5200 + 25 = 104025.
            int score = Mathf.Min(games,20) * (7200-avg);
            if (games > 20) {
                score += games;
            }

            PlayGamesPlatform.Instance.ReportScore(
                        score,
                        "YOUR_LEADERBOARD_ID",
                        (bool ok) => {
                            //commit save
                            if (ok) {
                                // The new average is saved only after the score report succeeds.
                                mSaving = true;
                                PlayGamesPlatform.Instance.SavedGame
                                    .OpenWithAutomaticConflictResolution("avgTimeFN",
                                        DataSource.ReadCacheOrNetwork,
                                        ConflictResolutionStrategy.UseLongestPlaytime,
                                    SavedGameOpened);
                            }
                        });
        }
    }

    public void SavedGameWritten(SavedGameRequestStatus status,
            ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            Toast.showTextDebug("Score Recorded");
        }
    }

    //AckMessage

    public void On_AckMessage() {
        // Any reply resets the miss count, so only consecutive misses lead to a timeout.
        ackReceived = true;
        numTimeOut = 0;
    }

    /// <summary>
    /// Starts true, so the first AckLoop call sends a message instead of counting a miss.
    /// </summary>
    private bool ackReceived = true;
    private int numTimeOut = 0;
    /// <summary>
    /// Each call either sends a fresh ack, when the last one was answered, or counts a miss. The
    /// run goes send, miss 1, miss 2, miss 3; at the third miss in a row, the loop is cancelled by
    /// name and an unfinished game ends the same way as in OnPeersDisconnected.
    /// </summary>
    public void AckLoop() {
        if (ackReceived == false) {
            numTimeOut++;
            if (numTimeOut > 2) {
                Toast.showText("TimeOut, Opponent Disconnected");
                instance.CancelInvoke("AckLoop");
                if (GameManager.instance.g_result == EndGame.NoEnd) {

                    if (GameManager.instance.moveNum > 1) {
                        if (instance.myColor == ChessPieceColor.Black) {
                            GameManager.instance.g_result = EndGame.BlackWin;
                        } else {
                            GameManager.instance.g_result = EndGame.WhiteWin;
                        }
                    } else {
                        GameManager.instance.g_result = EndGame.DrawGame;
                    }

                    GameManager.instance.doEndGame(GameManager.instance.g_result);

                    leaveGame();
                }
            }
        } else {
            ackReceived = false;
            MMessage.Send_AckMessage();
        }
    }
}
