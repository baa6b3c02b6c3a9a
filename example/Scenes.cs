/*
 * Builds the game's scenes in code. Register gives SceneManager four scene names, each with a
 * builder method. Each builder makes objects through Obj and Add, then wires the game's components
 * together by setting their fields. Buttons are grouped into panels through Panel, and Host.Click
 * finds each one by its object name. Main and MainSave both run Game, which in turn calls
 * CameraRig, PieceSet, PieceClips and the small factories at the end. Sprites, clips, sounds and
 * materials come from Blank, so only their names and the clips' events carry any data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Poke;

/// <summary>
/// The game's four scenes, built in code as the Unity scenes would hold them. Art is a blank
/// placeholder: empty sprites, clips and materials. Every button is named after its handler.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The lambdas put off the call, so Game runs only when SceneManager invokes the delegate for
	/// Main or MainSave, not at registration.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene("Loading", Loading);
		SceneManager.AddScene("Menu", Menu);
		SceneManager.AddScene("Main", () => Game(true));
		SceneManager.AddScene("MainSave", () => Game(false));
	}

	/// <summary>
	/// GameConfig with its waiting and invitation panels, kept across scenes, and the splash.
	/// </summary>
	static void Loading()
	{
		// GameConfig has no parent, while the waiting and invitation panels below are its
		// descendants, so they share its object's lifetime.
		GameConfig config = Add<GameConfig>("GameConfig", null);
		config.audioS = config.gameObject.AddComponent<AudioSource>();
		config.btnSound = Blank<AudioClip>("button");
		config.plSound = Blank<AudioClip>("play");
		WaitingCanvas wc = Add<WaitingCanvas>("WaitingCanvas", config.gameObject);
		config.wc = wc;
		// Panel returns the object it made, so wc.pannel is the inactive WaitingPanel holding
		// cancelButton, and the two texts below become its children.
		wc.pannel = Panel("WaitingPanel", wc.gameObject, false, Button("cancelButton", wc.cancelButton));
		wc.waitingText = Add<Text>("WaitingText", wc.pannel);
		wc.timerQuickgame = Add<Text>("WaitingTimer", wc.pannel);
		// InvitationPanel starts inactive with its DetectInvitationPanel. The Panel overload that
		// takes an object then adds accept and decline to that same object, so wc.inviPannel and
		// config.inviPanel.gameObject are one object, and its buttons call WaitingCanvas handlers,
		// not the panel's.
		config.inviPanel = Add<DetectInvitationPanel>("InvitationPanel", wc.gameObject, false);
		wc.inviPannel = Panel(config.inviPanel.gameObject, Button("invi_Accept", wc.invi_Accept), Button("invi_Decline", wc.invi_Decline));
		config.inviPanel.oppo_name = Add<Text>("InviterName", wc.inviPannel);

		// The splash's Image sits on its own object, and Glow's Image sits on the Glow child.
		firstLoadingScript splash = Add<firstLoadingScript>("Splash", null);
		splash.gsGame = splash.gameObject.AddComponent<Image>();
		splash.Speed = 255;
		GlowScript glow = Add<GlowScript>("Glow", splash.gameObject);
		glow.glowImage = glow.gameObject.AddComponent<Image>();
		glow.speed = 0.1f;
	}

	static void Menu()
	{
		PannelManager menu = Add<PannelManager>("Menu", null);
		GameObject m = menu.gameObject;
		// Only MainPanel starts active; the single, online, rate and quit panels begin hidden and
		// are reached through the handlers.
		menu.mainPanel = Panel("MainPanel", m, true, Button("Main_Single", menu.Main_Single), Button("Two_Player", menu.Two_Player),
			Button("Play_Online", menu.Play_Online), Button("Quit_Game", menu.Quit_Game));
		// Logo is created inactive and is the tween's target; ActivateOnEnable on the main panel
		// is handed that tween.
		EasyTween tween = menu.mainPanel.AddComponent<EasyTween>();
		tween.animated = Obj("Logo", menu.mainPanel, false);
		Add<Text>("Title", tween.animated).text = "C H E S S";
		menu.mainPanel.AddComponent<ActivateOnEnable>().EasyTweenStart = tween;
		menu.singlePanel = Panel("SinglePanel", m, false, Button("Single_Easy", menu.Single_Easy), Button("Single_Moderate", menu.Single_Moderate),
			Button("Single_Hard", menu.Single_Hard), Button("Single_Loadsave", menu.Single_Loadsave), Button("Single_GoBack", menu.Single_GoBack));
		menu.onlinePanel = Panel("OnlinePanel", m, false, Button("Online_Random", menu.Online_Random), Button("Online_Invite", menu.Online_Invite),
			Button("Online_Inbox", menu.Online_Inbox), Button("Online_Leaderboard", menu.Online_Leaderboard),
			Button("Online_Signout", menu.Online_Signout), Button("Online_GoBack", menu.Online_GoBack));
		RatePanel rate = Add<RatePanel>("RatePanel", m, false);
		// Same pattern as the invitation panel: RatePanel owns the handlers, and menu.ratePanel is
		// the RatePanel's own object once the buttons are added.
		menu.ratePanel = Panel(rate.gameObject, Button("ClickGood", rate.ClickGood), Button("ClickBad", rate.ClickBad), Button("ClickLater", rate.ClickLater));
		Add<Text>("RateText", menu.ratePanel).text = "Do you enjoy the game?";
		menu.quitPanel = Panel("QuitPanel", m, false, Button("QuitNow", menu.QuitNow), Button("CancelQuit", menu.CancelQuit));
		Add<Text>("QuitText", menu.quitPanel).text = "Quit the game?";

		fadeInAudio music = Add<fadeInAudio>("Music", null);
		music.audioS = music.gameObject.AddComponent<AudioSource>();
		Add<SelfRotate>("Decoration", null).degreePerSecondAroundY = 20;
	}

	/// <summary>
	/// The game scene. With the carousel ("Main") the GameManager waits inactive until a piece set
	/// is chosen; without it ("MainSave") it is active at once.
	/// </summary>
	static void Game(bool withCarousel)
	{
		// Prefabs is created inactive, so the squares and piece objects parented to it stay
		// inactive in the hierarchy even though Obj marks them active.
		GameObject prefabs = Obj("Prefabs", null, false);
		CubeController board = Add<CubeController>("Board", null);
		board.CubeDark = Square("CubeDark", prefabs);
		board.CubeLight = Square("CubeLight", prefabs);

		// The GameManager object is active only for MainSave; every component below is still added
		// while it may be inactive.
		GameObject gmObject = Obj("GameManager", null, !withCarousel);
		GameManager gm = gmObject.AddComponent<GameManager>();
		board._GameManager = gm;
		gm.cuCon = board;
		gm.player2AI = true;
		gm.DarkMat = Blank<Material>("dark");
		gm.LightMat = Blank<Material>("light");
		// One list of clips serves every Animator of every set.
		List<AnimationClip> clips = PieceClips();
		// Five sets in the order BB, DW, SK, OR, GR, the same order as carousel.modelList below;
		// DW and GR reuse BBAnimator.
		gm.modelList = new PiecePrefabList[] { PieceSet<BBAnimator>("BB", prefabs, clips), PieceSet<BBAnimator>("DW", prefabs, clips),
			PieceSet<SKAnimator>("SK", prefabs, clips), PieceSet<ORAnimator>("OR", prefabs, clips), PieceSet<BBAnimator>("GR", prefabs, clips) };
		gm.gameAI = gmObject.AddComponent<AI>();
		gm.gameAI._GameManager = gm;
		gm.hiddenAI = gmObject.AddComponent<HiddenAI>();
		gm.audioS = gmObject.AddComponent<AudioSource>();
		gm.startSound = Blank<AudioClip>("start");
		gm.myTurnSound = Blank<AudioClip>("myTurn");
		gm.PC = gmObject.AddComponent<PlayerControl>();
		gm.PC.isDpad = true;
		// Host.Look reports the cursor's x and z as its square, so it starts on square 4 1; the
		// object itself is created inactive.
		gm.PC.dpadCursor = Obj("DPadCursor", null, false).transform;
		gm.PC.dpadCursor.position = new Vector3(4, -0.49f, 1);
		gm.selectEffect = Effect("SelectEffect");
		gm.targetEffect = Effect("TargetEffect");
		gm.lastMoveEffect = Effect("LastMoveEffect");
		gm.checkIndi = Add<Text>("CheckIndicator", null, false).gameObject;
		gm.checkIndi.GetComponent<Text>().text = "C h e c k";
		gm.fenText = Add<Text>("FEN", null);

		TimerPanel timer = Add<TimerPanel>("TimerPanel", null, false);
		timer.myText = Add<Text>("MyTime", timer.gameObject);
		timer.oppoText = Add<Text>("OppoTime", timer.gameObject);
		timer.title = Add<Text>("Turn", timer.gameObject);
		// Both clocks show timerInt through timeToString before play starts.
		timer.myText.text = timer.oppoText.text = timer.timeToString(timer.timerInt);
		timer.normalColor = Color.white;
		timer.disableColor = Color.gray;
		timer.dangerColor = Color.red;
		timer.yourTurnColor = Color.green;
		timer.tickSound = Blank<AudioClip>("tick");
		// Resign becomes a child button of the inactive timer panel, so it is hidden while that
		// panel is.
		Panel(timer.gameObject, Button("Resign", gm.Resign));
		gm.timeScript = timer;

		// Undo and save are each a Button on their own inactive object, wired straight to the
		// method.
		gm.undoManager = Add<UndoManager>("undoMove", null, false);
		gm.undoManager.gameObject.AddComponent<Button>().onClick.AddListener(gm.undoManager.undoMove);
		gm.saveGame = Obj("saveCurrentGame", null, false);
		gm.saveGame.AddComponent<Button>().onClick.AddListener(gm.saveCurrentGame);

		gm.promotePanel = Add<PromotePannel>("PromotePanel", null);
		gm.promotePanel.gm = gm;
		gm.promotePanel.et = gm.promotePanel.gameObject.AddComponent<EasyTween>();
		// PromotePanel stays active while its four buttons sit in an inactive child that its
		// EasyTween animates.
		gm.promotePanel.et.animated = Panel("PromoteButtons", gm.promotePanel.gameObject, false, Button("promoteQueen", gm.promotePanel.promoteQueen),
			Button("promoteKnight", gm.promotePanel.promoteKnight), Button("promoteRook", gm.promotePanel.promoteRook), Button("promoteBishop", gm.promotePanel.promoteBishop));

		gm.gameOver = Add<GameOverPanel>("GameOverPanel", null, false);
		gm.gameOver.title = Add<Text>("Result", gm.gameOver.gameObject);
		gm.gameOver.move = Add<Text>("Summary", gm.gameOver.gameObject);
		gm.gameOver.winColor = Color.green;
		gm.gameOver.loseColor = Color.red;
		gm.gameOver.drawColor = Color.yellow;
		gm.gameOver.winSound = Blank<AudioClip>("win");
		gm.gameOver.loseSound = Blank<AudioClip>("lose");
		gm.gameOver.drawSound = Blank<AudioClip>("draw");
		Panel(gm.gameOver.gameObject, Button("OnOkClick", gm.gameOver.OnOkClick));

		if (withCarousel)
		{
			PieceSelection carousel = Add<PieceSelection>("PieceSelection", null);
			// imageList is sized from modelList, and each entry is a blank sprite named after the
			// enum value, e.g. "BB".
			carousel.modelList = new PieceModel[] { PieceModel.BB, PieceModel.DW, PieceModel.SK, PieceModel.OR, PieceModel.GR };
			carousel.imageList = new Sprite[carousel.modelList.Length];
			for (int i = 0; i < carousel.modelList.Length; i++)
				carousel.imageList[i] = Blank<Sprite>(carousel.modelList[i].ToString());
			carousel.preImage = Add<Image>("PreviousSet", carousel.gameObject);
			carousel.currentImage = Add<Image>("CurrentSet", carousel.gameObject);
			carousel.nextImage = Add<Image>("NextSet", carousel.gameObject);
			carousel.title = Add<Text>("SelectTitle", carousel.gameObject);
			carousel.title.text = "S e l e c t  s e t";
			// carousel.gm is the inactive GameManager object, not the component.
			carousel.gm = gmObject;
			Panel(carousel.gameObject, Button("Select", carousel.Select), Button("nextClick", carousel.nextClick), Button("backClick", carousel.backClick));
		}

		EmtyScript scene = Add<EmtyScript>("EmtyScript", null);
		scene.gmP = gm;
		// The quit panel is a root object apart from EmtyScript; QUIT_BUTTON on EmtyScript's own
		// object is the one shown at start.
		scene.quitPanel = Panel("QuitPanel", null, false, Button("Quit_Yes", scene.Quit_Yes), Button("Quit_No", scene.Quit_No));
		Add<Text>("QuitText", scene.quitPanel).text = "Leave this game?";
		Panel(scene.gameObject, Button("QUIT_BUTTON", scene.QUIT_BUTTON));

		CameraRig(gm);

		MessagePanel chat = Add<MessagePanel>("MessagePanel", null);
		chat.et = chat.gameObject.AddComponent<EasyTween>();
		chat.ChatPanel = Panel("ChatPanel", chat.gameObject, false, Button("SendChat", chat.SendChat), Button("MiniPanel", chat.MiniPanel),
			Button("ClosePanel", chat.ClosePanel));
		chat.et.animated = chat.ChatPanel;
		chat.messText = Add<Text>("Messages", chat.ChatPanel);
		chat.inputText = Add<InputField>("ChatInput", chat.ChatPanel);
		chat.BtnPanel = Panel("ChatButtons", chat.gameObject, true, Button("OpenPanel", chat.OpenPanel));
		// Panel adds buttons in argument order and ChatButtons has no other child, so child 0 is
		// OpenPanel.
		chat.ChatBtn = chat.BtnPanel.transform.GetChild(0).gameObject;

		OppoName oppo = Add<OppoName>("OppoName", null);
		oppo.oppoName = oppo.gameObject.AddComponent<Text>();
	}

	/// <summary>
	/// CameraCore turns the rig about the board's centre through its two pivots; the main camera
	/// zooms along its own axis between two limits and carries the foot-icon camera.
	/// </summary>
	static void CameraRig(GameManager gm)
	{
		CameraCore core = Add<CameraCore>("CameraRig", null);
		// (3.5, 0, 3.5) lies halfway between 0 and 7 on x and z, the range Host.Look reads as
		// squares.
		core.transform.position = new Vector3(3.5f, 0, 3.5f);
		core.rotateY = Obj("RotateY", core.gameObject, true).transform;
		// RotateX hangs under RotateY, so a turn about y carries the tilt with it; every camera
		// point below hangs under RotateX.
		core.rotateX = Obj("RotateX", core.rotateY.gameObject, true).transform;
		gm.camCore = core;
		Camera camera = Add<Camera>("MainCamera", core.rotateX.gameObject);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 8, -8);
		// From (0, 8, -8) the direction (0, -1, 1) points back at the pivot's origin, a 45 degree
		// view down onto the board's centre.
		camera.transform.localRotation = Quaternion.LookRotation(new Vector3(0, -1, 1), Vector3.up);
		PinchZoom zoom = camera.gameObject.AddComponent<PinchZoom>();
		// Both zoom limits lie on that same line: (0, 4, -4) at half the starting distance, (0,
		// 12, -12) at one and a half times.
		zoom.zoomInMax = Obj("ZoomInMax", core.rotateX.gameObject, true).transform;
		zoom.zoomInMax.localPosition = new Vector3(0, 4, -4);
		zoom.zoomOutMax = Obj("ZoomOutMax", core.rotateX.gameObject, true).transform;
		zoom.zoomOutMax.localPosition = new Vector3(0, 12, -12);
		zoom.IcoCamera = Add<Camera>("FootCamera", camera.gameObject).gameObject;

		TopDownControl topDown = Add<TopDownControl>("TopDown", null);
		topDown.mainCamera = camera;
		topDown.currentPos = Obj("CameraPose", core.rotateX.gameObject, true).transform;
		// TopDownPose is 12 above the board's centre, looking straight down at 90 degrees about x;
		// TopDownPoseB shares its position but is turned 180 about y, the same view from the other
		// side.
		topDown.topDownPos = Obj("TopDownPose", null, true).transform;
		topDown.topDownPos.position = new Vector3(3.5f, 12, 3.5f);
		topDown.topDownPos.rotation = Quaternion.Euler(90, 0, 0);
		topDown.topDownPosB = Obj("TopDownPoseB", null, true).transform;
		topDown.topDownPosB.position = topDown.topDownPos.position;
		topDown.topDownPosB.rotation = Quaternion.Euler(90, 180, 0);
		topDown.camCoreScript = core;
		topDown.camZoomScript = zoom;
		Panel(topDown.gameObject, Button("TopDownClick", topDown.TopDownClick), Button("showHideFootIco", zoom.showHideFootIco),
			Button("allowRotateToggle", core.allowRotateToggle));
		// Buttons are added in order, so child 1 of TopDown is showHideFootIco.
		topDown.iconButton = topDown.transform.GetChild(1).GetComponent<Button>();
	}

	/// <summary>
	/// Six prefabs of a set: a PieceController with a collider, a child model with an Animator and
	/// the set's animator script, and a symbol.
	/// </summary>
	static PiecePrefabList PieceSet<T>(string set, GameObject prefabs, List<AnimationClip> clips) where T : ChessAnimator
	{
		GameObject[] pieces = new GameObject[6];
		string[] names = { "pawn", "rook", "knight", "bishop", "queen", "king" };
		for (int i = 0; i < 6; i++)
		{
			// Each piece is named set, underscore, piece, e.g. BB_pawn; the array index follows
			// names, and the PiecePrefabList fields at the end read it back in that order.
			GameObject piece = Obj(set + "_" + names[i], prefabs, true);
			piece.AddComponent<BoxCollider>();
			PieceController pc = piece.AddComponent<PieceController>();
			GameObject model = Obj("Model", piece, true);
			Animator animator = model.AddComponent<Animator>();
			animator.clips = clips;
			T chessAnimator = model.AddComponent<T>();
			chessAnimator.pc = pc;
			chessAnimator.hitSound = Blank<AudioClip>("hit");
			chessAnimator.walkSound = Blank<AudioClip>("walk");
			// Each animator type keeps its own animator field, so the branch assigns it by runtime
			// type.
			if (chessAnimator is BBAnimator)
				(chessAnimator as BBAnimator).animator = animator;
			else if (chessAnimator is SKAnimator)
				(chessAnimator as SKAnimator).animator = animator;
			else
				(chessAnimator as ORAnimator).animator = animator;
			pc.chessAnimator = chessAnimator;
			// The symbol renderer sits on a Symbol child; only the black symbol sprite is set
			// here.
			pc.symbol = Add<SpriteRenderer>("Symbol", piece);
			pc.symbolSpriteB = Blank<Sprite>("symbolBlack");
			pieces[i] = piece;
		}
		return new PiecePrefabList { pawn = pieces[0], rook = pieces[1], knight = pieces[2], bishop = pieces[3], queen = pieces[4], king = pieces[5] };
	}

	/// <summary>
	/// Placeholder clips with the events that PieceController's comments name: an attack sends
	/// attackHit half way and attackDone at its end; a death sends deathDone at its end.
	/// </summary>
	static List<AnimationClip> PieceClips()
	{
		List<AnimationClip> clips = new List<AnimationClip>();
		// Six attack clips, P_Attack to K_Attack, then three death clips, nine in all.
		foreach (string piece in new string[] { "P", "R", "N", "B", "Q", "K" })
			clips.Add(Clip(piece + "_Attack", "attackHit", "attackDone"));
		foreach (string death in new string[] { "die", "die0", "die1" })
			clips.Add(Clip(death, null, "deathDone"));
		return clips;
	}

	static AnimationClip Clip(string name, string halfWay, string atEnd)
	{
		AnimationClip clip = Blank<AnimationClip>(name);
		// With length 1 the events fall at 0.5 and 1 seconds; a death clip passes null for halfWay
		// and gets only the end event.
		clip.length = 1f;
		if (halfWay != null)
			clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = halfWay });
		clip.AddEvent(new AnimationEvent { time = 1f, functionName = atEnd });
		return clip;
	}

	static GameObject Square(string name, GameObject prefabs)
	{
		GameObject square = Obj(name, prefabs, true);
		square.AddComponent<BoxCollider>();
		return square;
	}

	static Transform Effect(string name)
	{
		Transform effect = Obj(name, null, true).transform;
		effect.position = new Vector3(4, -3.497f, 4);
		return effect;
	}

	static GameObject Obj(string name, GameObject parent, bool active)
	{
		GameObject obj = new GameObject(name);
		// Passing false keeps the new object's local transform, so later localPosition values are
		// relative to the parent; a null parent leaves it at the scene root.
		if (parent != null)
			obj.transform.SetParent(parent.transform, false);
		// Activity is set after parenting; an object marked active under an inactive parent is
		// still inactive in the hierarchy.
		obj.SetActive(active);
		return obj;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static T Blank<T>(string name) where T : Object, new()
	{
		// Only the name is set, which is all that Look and the sprite lists read.
		return new T { name = name };
	}

	static KeyValuePair<string, UnityAction> Button(string name, UnityAction onClick)
	{
		return new KeyValuePair<string, UnityAction>(name, onClick);
	}

	static GameObject Panel(string name, GameObject parent, bool active, params KeyValuePair<string, UnityAction>[] buttons)
	{
		return Panel(Obj(name, parent, active), buttons);
	}

	/// <summary>
	/// Gives the panel one child button for each name, calling its handler.
	/// </summary>
	static GameObject Panel(GameObject panel, params KeyValuePair<string, UnityAction>[] buttons)
	{
		// Buttons become children in argument order; the child indices used for ChatBtn and
		// iconButton rely on it.
		foreach (KeyValuePair<string, UnityAction> button in buttons)
			Add<Button>(button.Key, panel).onClick.AddListener(button.Value);
		return panel;
	}
}
