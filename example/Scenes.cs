// The game's two scenes, built in code the way Unity would load them from scene files: the lobby and the
// play scene with every manager, widget, prefab and unit the scripts reference, inspector fields filled.
// Nothing is drawn: widgets are blank placeholders named after their field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public static readonly string[] HeroNames = { "DARKMIRROR", "CUDA", "YHP", "ANOLTA", "SHADOL", "TOXIN", "HOLYSHIELD" };

	public static void Register(string serverUrl) {
		Host.RegisterScene("Lobby", () => {
			LobbyMN lobby = Make<LobbyMN>("LobbyMN", null);
			Button(Obj("PlayButton", lobby), lobby, "LoadPlayScene");
		});
		Host.RegisterScene("1_PlayScene", () => BuildPlayScene(serverUrl));
	}

	static void BuildPlayScene(string url) {
		GameData.Instance.serverUrl = url;
		// Prefabs: templates that Instantiate copies; their holder is inactive, so they never run themselves.
		GameObject prefabs = Obj("Prefabs", null, false);

		// The world under one small-scaled root (like NGUI's UI Root): the camera and the battlefield.
		Transform world = Obj("World", null).transform;
		world.localScale = Vector3.one * 0.0025f;
		GameObject cam = Obj("MainCamera", world);
		UICamera.mainCamera = cam.AddComponent<Camera>();
		UICamera.mainCamera.orthographicSize = 1f; // NGUI's: the screen's height is 2 world units
		cam.AddComponent<UICamera>();
		CameraShake shake = cam.AddComponent<CameraShake>();
		shake._timer1Lim = 0.3f;
		shake._valMove = 5f;
		Transform map = Obj("Map", world).transform, pivot = Obj("Pivot", world).transform;
		Transform heroRoot = Obj("Heroes", map).transform;
		heroRoot.localPosition = new Vector3(0, -300, 0);
		CameraManager camMN = Make<CameraManager>("CameraManager", null);
		camMN._mainCamera = cam;
		camMN._mainObj = map;
		camMN._PivotPool = pivot;
		camMN._BasicPool = world;
		camMN._timer1Lim = 2f;

		// The UI shell: menus and their panels.
		UIManager ui = Make<UIManager>("UIManager", null);
		MenuSwitcher menu = Make<MenuSwitcher>("MenuSwitcher", null);
		Widgets(menu);
		Hide(menu._ItemMenu, menu._GoldStore, menu._OrbStore, menu._DiaStore, menu._questMenu, menu._SkillMenu, menu._credit,
			menu._shoObj, menu._freeStore, menu._RichMenu);
		menu._menuList = Objs("_menuList", menu, 3);
		foreach (GameObject tab in menu._menuList) Objs(tab.name + "State", tab, 3);
		GameObject heroPanel = Obj("HeroPanel", menu), optionPanel = Obj("OptionPanel", menu, false);
		menu._ObjList = new List<GameObject> { heroPanel, optionPanel };
		menu._purchaseObjList = Objs("_purchaseObjList", menu._shoObj, 4);
		// The bottom tabs, the shop tabs, the old store panels, the quest menu and the credits, with their close buttons.
		foreach (string fn in new[] { "OpenHeroes", "OpenOption", "OpenAlchemist", "OpenGetATMenu", "OpenGetHPMenu", "OpenDiamondStore", "OpenOrbStore",
			"OpenGoldStore", "OpenFreeStore", "OpenGoldStoreMenu", "OpenOrbStoreMenu", "OpenDiaStoreMenu", "OpenQuestMenu", "OpenCredit" })
			Button(Obj(fn, menu), menu, fn);
		foreach ((GameObject panel, string fn) in new[] { (menu._shoObj, "CloseShopObj"), (menu._GoldStore, "CloseGoldStoreMenu"),
			(menu._OrbStore, "CloseOrbStoreMenu"), (menu._DiaStore, "CloseDiaStoreMenu"), (menu._questMenu, "CloseQuestMenu"), (menu._credit, "CloseCredit") })
			Button(Obj(fn, panel), menu, fn);
		ui._UIObjList = new List<GameObject> { Obj("DevilSet", ui, false), Obj("LevelUpButton", ui, false), Toast("Toast", ui),
			Obj("AlchemistHint", ui, false), Obj("AppReview", ui, false) };
		ui._UIObjList[4].AddComponent<BoxCollider>();
		string[] labels = { "Stage", "_UILabelList1", "Message", "Gold", "_UILabelList4", "_UILabelList5", "Orb", "Diamond", "_UILabelList8", "CloudSave" };
		ui._UILabelList = labels.Select(n => Label(n, n == "CloudSave" ? optionPanel : ui.gameObject)).ToList();
		Tween<TweenAlpha>(ui._UILabelList[2]);
		foreach (int i in new[] { 3, 6, 7 }) Tween<TweenScale>(ui._UILabelList[i]);
		ui._UIPanleList = Objs("_UIPanleList", ui, 5, false);
		ui._questMenuList = Objs("_questMenuList", menu._questMenu, 3);
		ui._iTemMessageBox = Toast("_iTemMessageBox", ui);
		ui._messageBox = Toast("_messageBox", ui);
		ui._quitObj = Obj("_quitObj", ui, false);
		Button(Obj("QuitGameFunction", ui._quitObj), ui, "QuitGameFunction");
		Button(Obj("CloseQuitObj", ui._quitObj), ui, "CloseQuitObj");
		ui._hiddenObj = Objs("_hiddenObj", ui, 1, false);
		ui._reccomendationText = Label("_reccomendationText", ui._questMenuList[1]);
		ui._reccomendationNo = Label("_reccomendationNo", ui._questMenuList[1]);
		foreach (string tab in new[] { "Quest", "Reccomend", "Facebook" }) Button(Obj(tab + "Tab", menu._questMenu), ui, "Open" + tab + "Menu");
		ui._messageTweenAlpha = ui._UIObjList[2].GetComponent<TweenAlpha>(); // what UIManager.Start caches
		ui._messageText = ui._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>();
		Widgets(ui);
		Hide(ui._talkAnim);

		// The heroes: seven units, hero 0 the main player; the scene starts with them off (the boot wakes them).
		List<player> heroes = new List<player>();
		for (int i = 0; i < 7; i++) {
			player h = Unit(HeroNames[i], heroRoot, "Player", i + 1, Attack(i + 1), new Vector3(-240 + 80 * i, 0, 0));
			h._myHeroNum = i;
			h._mainPlayer = i == 0;
			h._charSN = new[] { 0, 1, 2, 4, 3, 5, 6 }[i];
			h._useSkill = h._idleSkill = i != 0 && i != 1 && i != 5; // the timed skill roll; 0 and 1 roll per attack, 5 casts every attack
			heroes.Add(h);
		}
		BuildHeroSkills(heroes, prefabs);

		// The start screen (StartGameMN): loading labels, the Start button, the boot's popups; its other
		// widgets (account, language, frame option, referral, coupon) sit on the option panel.
		StartGameMN start = Make<StartGameMN>("StartGameMN", null);
		start.GameVersion = "1.1";
		start._sendURL = url + "/units";
		start._GameDataURL = url + "/rates";
		start._mainURL = start._fileUrl = url;
		start._heroPlayers = heroes;
		start._tween = Tween<TweenPosition>(start);
		start._gameVerUI = Label("_gameVerUI", start);
		start._loadingMSG = Label("_loadingMSG", start);
		start._startBTN = Button(Obj("_startBTN", start, false), start, "StartGame");
		start._makeNickname = Obj("_makeNickname", start, false);
		start._inputText = Make<UIInput>("_inputText", start._makeNickname);
		Button(Obj("MakeUserNick", start._makeNickname), start, "MakeUserNick");
		start._makePopUP = Obj("_makePopUP", start, false);
		start._makeMSG = Label("_makeMSG", start._makePopUP);
		Button(Obj("ClosePopUP", start._makePopUP), start, "ClosePopUP");
		start._makeING = Obj("_makeING", start, false);
		start._socialPopObj = Obj("_socialPopObj", start, false);
		Button(Obj("UseSocialData", start._socialPopObj), start, "UseSocialData");
		Button(Obj("DonUseSocialData", start._socialPopObj), start, "DonUseSocialData");
		start._socialWarning = Obj("_socialWarning", start, false);
		Button(Obj("SocialWarningOK", start._socialWarning), start, "DonUseSocialData");
		start.DailyRewardObj = Obj("DailyRewardObj", start, false);
		start._rewardDay = Label("_rewardDay", start.DailyRewardObj);
		start._dailyRewardCoverList = Objs("_dailyRewardCoverList", start.DailyRewardObj, 7);
		Button(Obj("GetDiamond", start.DailyRewardObj), start, "GetDiamond");
		start._popUpLanguage = Obj("_popUpLanguage", optionPanel, false);
		foreach (string lang in new[] { "English", "Korean", "Japaness", "ChineseSimplified", "ChineseTraditional", "Portuguese", "French", "German", "Italian" })
			Button(Obj("Languag" + lang, start._popUpLanguage), start, "Languag" + lang);
		Button(Obj("CloseLanguage", start._popUpLanguage), start, "CloseLanguage");
		start._openMssageBox = Popup("_openMssageBox", start);
		start._openMssageBox.SetActive(false);
		start._rewardMsgPool = Make<UIGrid>("_rewardMsgPool", start._openMssageBox).transform;
		RewardMsgPrefab rewardMsg = Make<RewardMsgPrefab>("RewardMsg", prefabs);
		rewardMsg._label = Label("Label", rewardMsg);
		Button(rewardMsg.gameObject, rewardMsg, "CallReward");
		start._rewardPrefab = rewardMsg.gameObject;
		start._rewardNumber = Obj("_rewardNumber", ui);
		Button(Obj("CloseMSGBox", start._openMssageBox), start, "CloseMSGBox");
		Button(Obj("AppReviewYes", ui._UIObjList[4]), start, "AppReview");
		Button(Obj("CloseAppReview", ui._UIObjList[4]), start, "CloseAppReview");
		foreach (string fn in new[] { "OpenLanguage", "SetFrameWork", "SwitchSocialData", "GetCoupon", "GetReccomand", "Facebook", "OpenMSGBox", "CloseManagerGame" })
			Button(Obj(fn, optionPanel), start, fn);
		Button(Obj("CopyUserCode", optionPanel), ui, "CopyUserCode");
		Widgets(start, optionPanel);

		// Sound and options.
		SoundManager sound = Make<SoundManager>("SoundManager", null);
		sound._audio = sound.gameObject.AddComponent<AudioSource>();
		sound._bgmList = new List<AudioClip> { new AudioClip { name = "BGM" } };
		sound._effSoundList = new List<AudioClip> { new AudioClip { name = "Hit" }, new AudioClip { name = "Swing" } };
		OptionManager option = Make<OptionManager>("OptionManager", null); // restores the mute at start: not on the closed panel
		option._audio = sound._audio;
		option._soundMN = sound.gameObject;
		option._soundText = Label("_soundText", optionPanel);
		option._soundText.text = "UI_TEXT18"; // as the scene is made: sound on
		Button(Obj("SetSound", optionPanel), option, "SetSound");

		// Intro pages and the tutorial.
		IntroManager intro = Make<IntroManager>("IntroManager", null);
		intro._introObj = Obj("_introObj", intro, false);
		intro._imgList = Objs("_imgList", intro._introObj, 3);
		intro._closeImg = Button(Obj("_closeImg", intro._introObj), intro, "SkipIntro");
		TutorialMN tutorial = Make<TutorialMN>("TutorialMN", null);
		tutorial._totuObj = Obj("_totuObj", tutorial, false);
		tutorial._totuPool = Obj("_totuPool", tutorial._totuObj).transform;
		Objs("TutorialPage", tutorial._totuPool, 5);
		Button(Obj("NextTotu", tutorial._totuObj), tutorial, "NextTotu");
		Button(Obj("SkipTotu", tutorial._totuObj), tutorial, "SkipTotu");
		foreach (GameObject page in intro._imgList.Concat(Enumerable.Range(0, 5).Select(i => tutorial._totuPool.GetChild(i).gameObject))) Label("Page", page).text = page.name;

		// The quest menu: goal rows (TutorialClearBTN, 0..16 goals, 17..22 blacksmith goals) and referral milestones.
		Transform goals = Make<UIGrid>("Goals", ui._questMenuList[0]).transform;
		for (int i = 0; i < 23; i++) {
			TutorialClearBTN row = Make<TutorialClearBTN>("Goal" + i, goals);
			row._num = i;
			Widgets(row);
			Button(row.gameObject, row, "GetRevenue");
		}
		int[][] milestones = { new[] { 1, 10 }, new[] { 5, 50 }, new[] { 10, 100 } };
		foreach (int[] m in milestones) {
			Reccomendation rec = Make<Reccomendation>("Reccomendation" + m[0], ui._questMenuList[1]);
			rec._titleValue = m[0];
			rec._value = m[1];
			Widgets(rec);
			Hide(rec._clearObj);
		}

		// Rewards, shop and ads.
		RewardMN reward = Make<RewardMN>("RewardMN", null);
		UnityADS unityAds = reward.gameObject.AddComponent<UnityADS>();
		unityAds._rewardMN = reward;
		reward._basicReward = true;
		reward._timerForBasicRewardLim = 60f;
		reward._timerForBasicRewardMinLim = 60f;
		reward._timerForBasicRewardMaxLim = 180f;
		reward._adEffectObjList = new List<GameObject> { Obj("GoldBoost", reward, false), Obj("DamageBoost", reward, false) };
		foreach (GameObject o in reward._adEffectObjList) Tween<TweenScale>(o);
		reward._adEffectIconList = reward._adEffectObjList.Select(o => Make<UISprite>(o.name + "Icon", o).gameObject).ToList();
		reward._starterKit = Obj("_starterKit", reward, false);
		Tween<TweenScale>(reward._starterKit);
		string[] kit = { "FreeGOLD", "OpenADS", "OpenPURCHASE", "OpenPURCHASE2" };
		reward._kitList = kit.Select(fn => Button(Obj("Kit" + fn, reward._starterKit), reward, fn)).ToList();
		foreach (GameObject k in reward._kitList) { Obj("Icon", k); Obj("Claimed", k, false).AddComponent<BoxCollider>(); } // the cover takes the tap
		Button(Obj("CloseStarterKit", reward._starterKit), reward, "CloseStarterKit");
		Button(Obj("OpenStarterKit", start._openMssageBox), reward, "OpenStarterKit");
		reward._starterPopUp = Obj("_starterPopUp", reward._starterKit, false);
		reward._starterPopUpText = Label("_starterPopUpText", reward._starterPopUp);
		Button(Obj("ProceedReward", reward._starterPopUp), reward, "ProceedReward");
		Button(Obj("ClosePopUP", reward._starterPopUp), reward, "ClosePopUP");
		foreach (string f in new[] { "_starterGoldText", "_starterOrbText", "_starterDiaText" }) Set(reward, f, Label(f, reward._starterKit));
		reward._rewardMsgObj = Effect("_rewardMsgObj", reward, 3f); // the message closes itself
		reward._rewardGoldEff = Effect("_rewardGoldEff", reward, 1f);
		reward._rewardMsnStr = Label("_rewardMsnStr", reward._rewardMsgObj);
		reward._adPopUp = Obj("_adPopUp", reward, false);
		reward._adOrbValue = Label("_adOrbValue", reward._adPopUp);
		Button(Obj("ShowAdvertisement", reward._adPopUp), reward, "ShowAdvertisement");
		Button(Obj("CloseAdvertisement", reward._adPopUp), reward, "CloseAdvertisement");
		reward._adPopUp2 = Obj("_adPopUp2", reward, false);
		foreach (string f in new[] { "_ad2OrbText", "_ad2GoldText", "_ad2DmgText" }) Set(reward, f, Label(f, reward._adPopUp2));
		foreach (string fn in new[] { "ShowAd2Orb", "ShowAd2Gold", "ShowAd2Dmg", "CloseShowAd2" }) Button(Obj(fn, reward._adPopUp2), reward, fn);
		reward._goldRewardBtn = Button(Obj("_goldRewardBtn", reward), reward, "GetFreeGold");
		Button(Obj("GetAd", menu._purchaseObjList[3]), reward, "GetAd"); // the free store: an ad for orbs or a boost
		Widgets(reward);
		Hide(reward._eventOBJ, reward._hohoOBJ);
		// The event icon: a tap takes the offer of the moment and hides the icon (NGUI onClick delegates).
		reward._eventOBJ.AddComponent<BoxCollider>();
		reward._eventOBJ.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => {
			reward._eventOBJ.SetActive(false);
			reward.GetReward(reward._basicRewardNum);
		}));

		PurchaseManager purchase = Make<PurchaseManager>("PurchaseManager", null);
		purchase._rewardMN = reward;
		purchase._goldPop = Obj("_goldPop", purchase, false);
		purchase._goldText = Label("_goldText", purchase._goldPop);
		purchase._orbPop = Obj("_orbPop", purchase, false);
		purchase._orbText = Label("_orbText", purchase._orbPop);
		purchase._diaPop = Obj("_diaPop", purchase, false);
		purchase._diaText = Label("_diaText", purchase._diaPop);
		purchase._purchaseBGObj = Obj("_purchaseBGObj", purchase, false);
		purchase._purchaseBGObj.AddComponent<PurchasePopUP>()._timerForLim = 1f;
		// The stores' offers (diamonds for money, gold and orbs for diamonds) and their confirm popups.
		for (int i = 0; i <= 5; i++) Button(Obj("PurchaseDIA" + i, menu._DiaStore), purchase, "PurchaseDIA" + i);
		for (int i = 1; i <= 5; i++) {
			Button(Obj("PurchaseGOLD" + i, menu._GoldStore), purchase, "PurchaseGOLD" + i);
			Button(Obj("PurchaseORB" + i, menu._OrbStore), purchase, "PurchaseORB" + i);
		}
		foreach (string fn in new[] { "DiaProcessing", "CloseDiaPop" }) Button(Obj(fn, purchase._diaPop), purchase, fn);
		foreach (string fn in new[] { "GoldProcessing", "CloseGoldPop" }) Button(Obj(fn, purchase._goldPop), purchase, fn);
		foreach (string fn in new[] { "OrbProcessing", "CloseOrbPop" }) Button(Obj(fn, purchase._orbPop), purchase, fn);

		AdmobMN admob = Make<AdmobMN>("AdmobMN", null);
		admob._admobID = "admob-interstitial-android";
		admob._admobIDIphone = "admob-interstitial-ios";
		admob._admobAndBanner = "admob-banner-android";
		admob._admobAndBannerIos = "admob-banner-ios";
		admob._idleModeMSG = Obj("_idleModeMSG", admob, false);
		Label("_idleModeText", admob._idleModeMSG).text = "IDLE MODE: GOLD x1.2";

		TnkAdEvent tnkEvent = Make<TnkAdEvent>("TnkAdEvent", null);
		tnkEvent.handlerName = "TnkAdEvent";
		TnkADMN tnk = Make<TnkADMN>("TnkADMN", null);
		tnk._handler = tnkEvent.handlerName;
		// The offer walls sit in the shop's free tab.
		tnk._OfferWallItem = Obj("TnkOfferWall", menu._purchaseObjList[3]);
		tnk._nowCoin = Label("TnkPoints", tnk._OfferWallItem);
		foreach (string fn in new[] { "TnkShowAdList", "TnkShowMyPoint", "TnkBuyDiamond", "TnkCloseOfferWall" }) Button(Obj(fn, tnk._OfferWallItem), tnk, fn);
		OfferWall offerWall = Make<OfferWall>("OfferWall", null);
		offerWall._handlerName = "OfferWall";
		offerWall._OfferWallItem = Obj("NasOfferWall", menu._purchaseObjList[3]);
		offerWall._nowCoin = Label("NasPoints", offerWall._OfferWallItem);
		foreach (string fn in new[] { "OpenOfferWall", "GetUserPoint", "Buy5diamonds" }) Button(Obj(fn, offerWall._OfferWallItem), offerWall, fn);

		// NoticeManager's object, which its Start hides, is the forced-update popup: GameEnd runs on it after
		// CloseNotice. The notice popup is apart; their buttons call NoticeManager directly, as it is off.
		NoticeManager notice = Make<NoticeManager>("NoticeManager", null);
		notice.NoticePopUPUpdate = notice.gameObject;
		notice._NoticePopUPUpdateText = Label("_NoticePopUPUpdateText", notice);
		Click(Obj("UpdateGame", notice), notice.CloseNotice);
		notice._NoticePopUp = Obj("_NoticePopUp", null, false);
		notice._NoticeText = Label("_NoticeText", notice._NoticePopUp);
		Click(Obj("CloseNotice", notice._NoticePopUp), notice.CloseNotice);
		Click(Obj("ClikcNotice", optionPanel), notice.ClikcNotice);

		LevelZeroLinkMN levelZero = Make<LevelZeroLinkMN>("LevelZeroLinkMN", ui._questMenuList[2]);
		levelZero._bannerImgList = new List<Texture> { new Texture(), new Texture(), new Texture() };
		levelZero._textList = new List<string> { "INSTALL: +1 DIAMOND", "설치: 다이아 +1", "インストール: ダイヤ +1" };
		levelZero._linkURL = url + "/install/google/link/";
		Widgets(levelZero);
		Button(levelZero._bannerImg.gameObject, levelZero, "SetPost");

		// Heroes' panel: the shared info panel, one button per hero, level and bonus buttons, stories.
		UIUnitInfo info = Make<UIUnitInfo>("UIUnitInfo", heroPanel);
		ItemSeletor atSlot = Slot("_ATSlot", info), hpSlot = Slot("_HPSlot", info);
		List<UIButtonMN> heroButtons = new List<UIButtonMN>();
		for (int i = 0; i < 7; i++) {
			UIButtonMN b = Make<UIButtonMN>("Hero" + i + "Button", heroPanel);
			Make<UISprite>("Icon", b);
			b._num = i;
			b._name = "HERO_" + HeroNames[i];
			b.myClass = heroes[i]._attackType.ToString();
			b._heroCost = new[] { 0, 100, 500, 1000, 50, 3000, 100 }[i];
			b._diaChk = i == 4 || i == 6;
			b._purchased = i == 0;
			b._playerSt = heroes[i];
			b._unitMN = info;
			b._menuMN = menu;
			b._ATSlot = atSlot;
			b._HPSlot = hpSlot;
			b._before = Color.gray;
			b._after = Color.white;
			Widgets(b);
			Hide(b._effectForPurchase, b._dieObj, b._purchased ? b._lockOBJ : b._InfoOBJ);
			Button(b.gameObject, b, "ClickThisObj");
			heroButtons.Add(b);
			ButtonForUnitLV lv = Make<ButtonForUnitLV>("Hero" + i + "LV", b);
			lv._myLord = heroes[i];
			Widgets(lv);
			Button(lv.gameObject, lv, "SetMyUnitLV");
		}
		info._uiButtonMN = heroButtons[0];
		info._playerIcon = Objs("_playerIcon", info, 7);
		info._playerImg = Objs("_playerImg", info, 7, false);
		foreach (GameObject img in info._playerImg) Tween<TweenPosition>(img).from = new Vector3(1000, 0, 0);
		info._heroTxtList = Objs("_heroTxtList", info, 6, false);
		info._skillIconList = Objs("_skillIconList", info, 7);
		info._atBtn = SelectButton("_atBtn", info, "LvAttackUP");
		info._hpBtn = SelectButton("_hpBtn", info, "LvHealthPointUP");
		info._purchaseObj = Button(Obj("_purchaseObj", info, false), info, "BuyThisObj");
		info._heroPopUp = Obj("_heroPopUp", info, false);
		info._heroPopTxt = Label("_heroPopTxt", info._heroPopUp);
		info._heroBtnYes = Button(Obj("_heroBtnYes", info._heroPopUp), heroButtons[0], "BuyThisObjProcess");
		info._lvUpObj = Button(Obj("_lvUpObj", info), info, "LVUP");
		Widgets(info);
		Hide(info._orbPurchase, info._diaPurchase, info._postionInfo, info._statStatus);
		foreach (string fn in new[] { "SetPlayerMoveMode", "SetPlayerAttackMode", "SwitchInfoMode" }) Button(Obj(fn, info), info, fn);
		Button(Obj("OpenPositionInfo", info._basicInfo), info, "OpenPositionInfo");
		Button(Obj("ClosePositionInfo", info._postionInfo), info, "ClosePositionInfo");
		Button(atSlot.gameObject, menu, "OpenATItemMenu"); // the hero's item slots open the item lists
		Button(hpSlot.gameObject, menu, "OpenHPItemMenu");
		foreach (string f in new[] { "AT", "HP" }) {
			AllBonusStat bonus = Make<AllBonusStat>("AllBonus" + f, heroPanel);
			bonus._myCost = 100;
			Widgets(bonus);
			Button(bonus.gameObject, bonus, "SetAll" + f + "Bonus");
		}
		CharacterStory story = Make<CharacterStory>("CharacterStory", heroPanel);
		story._namenameList = HeroNames.Select(n => "HERO_" + n).ToList();
		story._nameList = HeroNames.Select(n => "STORY_" + n).ToList();
		Widgets(story);
		for (int i = 0; i < 7; i++) {
			CharacterStrotBTN sb = Make<CharacterStrotBTN>("Story" + i, story);
			sb._num = i;
			sb._stroyMN = story;
			sb.gameObject.AddComponent<BoxCollider>();
		}

		// The lab (ToxinRnDSkill): its centre panel, closed at start, with three tabs (skill, equipment, ad
		// research) and the two yes/no popups. The lab button shows once Toxin is owned; the hero panel opens it too.
		ToxinRnDSkill lab = Make<ToxinRnDSkill>("ToxinRnDSkill", null);
		lab._toxinRndCenter = Obj("_toxinRndCenter", lab, false);
		Transform labPanel = lab._toxinRndCenter.transform;
		lab._toxinButton = Button(Obj("_toxinButton", lab, false), lab, "OpenToxinRndCenter");
		Button(Obj("GotoSkillLevelUP", info), info, "GotoSkillLevelUP");
		foreach (string fn in new[] { "SelectSkill", "SelectWeapon", "SelectAD", "notyet", "CloseToxinRndCenter" }) Button(Obj(fn, labPanel), lab, fn);
		lab._LabList = Objs("_LabList", labPanel, 3);
		Hide(lab._LabList[1], lab._LabList[2]);
		GameObject skillTab = lab._LabList[0], weaponTab = lab._LabList[1], adsTab = lab._LabList[2];
		lab._lvUPBtn = Button(Obj("_lvUPBtn", skillTab), lab, "PurchaseSkill");
		lab._afterSkillTitle = Label("_afterSkillTitle", Obj("NextLevel", skillTab));
		lab._afterSkillDescription = Label("_afterSkillDescription", lab._afterSkillTitle.transform.parent);
		lab._alphaChange = Tween<TweenAlpha>(lab._toxinRndCenter);
		lab._scale = Tween<TweenScale>(lab._toxinRndCenter);
		lab._alpha = lab._alphaChange;
		lab._playerList = heroes;
		lab._uiButtonMN = heroButtons;
		lab._skillIconList = Objs("_skillIconList", skillTab, 7);
		string[] research = { "SetSword4", "SetSword5", "SetBow4", "SetBow5", "SetStaff4", "SetStaff5", "SetArmor4", "SetArmor5", "SetAllAttack", "SetAllHealth" };
		lab._weaponIconList = research.Select((fn, i) => { GameObject b = Button(Obj(fn, weaponTab), lab, fn); b.transform.localPosition = new Vector3(100 * i, 0, 0); return b.transform; }).ToList();
		lab._notSeletect = Obj("_notSeletect", weaponTab);
		lab._selected = Obj("_selected", weaponTab);
		lab._selectedObj = Obj("_selectedObj", weaponTab);
		foreach (string f in new[] { "_weaponTitle", "_weaponText", "_weaponValue" }) Set(lab, f, Label(f, lab._selected));
		lab._orbIcon = Obj("_orbIcon", lab._selected);
		lab._diamondIcon = Obj("_diamondIcon", lab._selected);
		Button(Obj("OpenPopWeapon", lab._selected), lab, "OpenPopWeapon");
		string[] adsResearch = { "SetAdsGold", "SetAdsBossTimer", "SetAdsDmgTimer", "SetAdsDmgRate" };
		lab._IconListForAds = adsResearch.Select((fn, i) => { GameObject b = Button(Obj(fn, adsTab), lab, fn); b.transform.localPosition = new Vector3(100 * i, 0, 0); return b.transform; }).ToList();
		lab._notSeletectForAds = Obj("_notSeletectForAds", adsTab);
		lab._selectedForAds = Obj("_selectedForAds", adsTab);
		lab._maxForAds = Obj("_maxForAds", adsTab);
		lab._maxText = Label("_maxText", lab._maxForAds);
		lab._selectedObjForAds = Obj("_selectedObjForAds", adsTab);
		foreach (string f in new[] { "_TitleForAds", "_TextForAds", "_ValueForAds" }) Set(lab, f, Label(f, lab._selectedForAds));
		lab._orbIconForAds = Obj("_orbIconForAds", lab._selectedForAds);
		lab._diamondIconForAds = Obj("_diamondIconForAds", lab._selectedForAds);
		Button(Obj("OpenPopAds", lab._selectedForAds), lab, "OpenPopAds");
		lab._skillObjMN = MsgPopUp("_skillObj", labPanel);
		lab._skillObj = lab._skillObjMN.gameObject;
		lab._msgPopUpMN = MsgPopUp("_msgPopUpMN", labPanel);
		lab._popUpIcon = lab._msgPopUpMN.gameObject;
		Widgets(lab, skillTab);

		BossAttackMN boss = Make<BossAttackMN>("BossAttackMN", null);
		boss.PopUpObj = Obj("PopUpObj", boss, false);
		boss._SkillIcon = Button(Obj("_SkillIcon", boss, false), boss, "MakingSkill");
		Tween<TweenScale>(boss._SkillIcon);
		foreach (string f in new[] { "_titleMSG", "_skillTitle", "_skillDescription" }) Set(boss, f, Label(f, boss.PopUpObj));
		Button(Obj("SetBossSkill", boss.PopUpObj), boss, "SetBossSkill");
		Button(Obj("ClosePop", boss.PopUpObj), boss, "ClosePop");
		boss._timeEffect = Obj("_timeEffect", boss, false);
		boss._timeEffectText = Label("_timeEffectText", boss._timeEffect).gameObject;
		Tween<TweenPosition>(boss._timeEffectText);
		boss._attackEffect = Obj("AttackEffect", prefabs);
		Widgets(boss);

		// Items: the item menu (ItemManager's lists and the detail view), boxes, blacksmith, collection slot.
		ItemSwordMN itemSword = BuildItems(menu, atSlot, hpSlot, prefabs);
		// The box popup is OpenItemBox's own object (it closes itself); the shop's orb tab and the item menu open it.
		OpenItemBox openBox = Make<OpenItemBox>("OpenItemBox", null, false);
		GameObject boxPopup = openBox.gameObject;
		openBox._boxList = Objs("_boxList", boxPopup, 5, false);
		openBox._openBoxList = Objs("_openBoxList", boxPopup, 5, false);
		openBox._timerForOpenLim = 2f;
		openBox._yesBtn = Button(Obj("_yesBtn", boxPopup), openBox, "OpenThisBox");
		openBox._noBtn = Button(Obj("_noBtn", boxPopup), openBox, "CloseItemBox");
		openBox._closeBtn = Button(Obj("_closeBtn", boxPopup), openBox, "CloseItemBox");
		Widgets(openBox, boxPopup);
		Hide(openBox._openEffect);
		foreach (EventDelegate.Callback open in new EventDelegate.Callback[] { openBox.OpenItemBox10, openBox.OpenItemBox50, openBox.OpenItemBox100, openBox.OpenItemBox200, openBox.OpenItemBox1000 })
			Click(Obj(open.Method.Name, menu._purchaseObjList[1]), open);
		Click(Obj("OpenItemBox1", menu._ItemMenu), openBox.OpenItemBox1);
		ui._topBG = itemSword;
		ui._itemPopUp = openBox;

		// The blacksmith: its opener, and its view: the list of copies, the re-roll menu of the picked
		// item (_topMenu), the forging popup with its result popup inside.
		BlackSmithMN smith = Make<BlackSmithMN>("BlackSmithMN", null);
		Button(Obj("ResetItemAbility", smith), smith, "ResetItemAbility");
		smith._itemView = Obj("_itemView", smith, false);
		smith._itemPool = Make<UIGrid>("_itemPool", smith._itemView).transform;
		smith._firstMessage = Label("_firstMessage", smith._itemView);
		smith._firstMessage.text = "Pick an item to re-roll";
		smith._noItemMessage = Label("_noItemMessage", smith._itemView);
		smith._noItemMessage.text = "No item of grade 3 or more at level 30";
		Button(Obj("CloseItemView", smith._itemView), smith, "CloseItemView");
		smith._topMenu = Obj("_topMenu", smith._itemView, false);
		Button(Obj("ProcessResetStat", smith._topMenu), smith, "ProcessResetStat");
		smith._timerForResetLim = 5f;
		smith._resetPopUp = Obj("_resetPopUp", smith._itemView, false);
		smith._hammerAnimation = Tween<TweenRotation>(Obj("_hammerAnimation", smith._resetPopUp));
		smith._resetProcessTxt = Label("_resetProcessTxt", smith._resetPopUp);
		Tween<TweenScale>(smith._resetProcessTxt);
		smith._blackSmithEff = Obj("_blackSmithEff", smith._resetPopUp, false);
		smith._blackSmithEff.AddComponent<ParticleSystem>();
		smith._processBar = Obj("_processBar", smith._resetPopUp, false);
		smith._processBarObj = Make<UISprite>("_processBarObj", smith._processBar);
		smith._resetDonePopUp = Obj("_resetDonePopUp", smith._resetPopUp, false);
		smith._resetBeforeTxt = Label("_resetBeforeTxt", smith._resetDonePopUp);
		smith._resetAfterTxt = Label("_resetAfterTxt", smith._resetDonePopUp);
		smith._doneEff = Obj("_doneEff", smith._resetDonePopUp, false);
		Button(Obj("ResetDone", smith._resetDonePopUp), smith, "ResetDone");
		Widgets(smith, smith._topMenu); // the picked item's name, stats, value, price and icons

		DiaStoreShow diaStore = menu._DiaStore.AddComponent<DiaStoreShow>();
		diaStore._uiGridChk = Make<UIGrid>("_uiGridChk", diaStore);
		Widgets(diaStore, diaStore._uiGridChk);

		// Touch control, the target marker, coins, the debug injector.
		ClickTargetChange click = Make<ClickTargetChange>("ClickTargetChange", null);
		click._cetnerObj = Obj("_cetnerObj", click, false);
		click._cursorObj = Obj("_cursorObj", click);
		Make<UISprite>("Line", click._cursorObj);
		click._playerUIList = heroButtons;
		Make<NowTarget>("NowTarget", map);
		CoinManager coins = Make<CoinManager>("CoinManager", map);
		coins._coinList = Objs("Coin", coins, 11, false);
		foreach (GameObject c in coins._coinList) c.AddComponent<CoinAnimEnd>()._timerLim = 0.5f;
		Make<UserData>("UserData", null);

		// The battle: GM; the stages (StageMN: child 0 the normal enemies, child 1 one boss template per
		// boss stage, kept off); the map and its ground tiles; the projectile pools; the offline-gold popup.
		GM gm = Make<GM>("GM", null);
		gm._clickMN = click;
		gm._uiMN = ui;
		gm._menuMN = menu;
		gm._camMN = camMN;
		gm._soundMN = sound;
		gm._coinMN = coins;
		gm._camTween = Tween<TweenPosition>(cam); // the camera's kick on big hits: down and back
		gm._camTween.to = new Vector3(0, -8, 0);
		gm._camTween.duration = 0.2f;
		gm._camTween.AddOnFinished(gm._camTween.ResetToBeginning);
		StageMN stages = gm._stageMN = Make<StageMN>("StageMN", map);
		stages.transform.localPosition = new Vector3(0, 300, 0);
		stages._bossStage = new List<int> { 7, 10, 20, 30 };
		GameObject enemies = Obj("Enemies", stages), bosses = Obj("Bosses", stages, false);
		int[] enemyIDs = { 101, 102, 103, 104, 101, 104 };
		for (int i = 0; i < enemyIDs.Length; i++)
			gm._enemyList.Add(Unit("Enemy" + i, enemies.transform, "Enemy", enemyIDs[i], Attack(enemyIDs[i]), new Vector3(-200 + 80 * i, 40 * (i % 2), 0)).gameObject);
		// Stage 7: an orc leader and the alchemist story; 10: the orc chief; 20: YHP, whose story shows his
		// clones (Boss20_Event) and ends with him joining the party; 30: the lich, a boss hero whose fire
		// rain (skill 7) hits every hero.
		UILabel talk = Label("_talkText", ui._talkAnim);
		player boss7 = Unit("Boss7", bosses.transform, "Enemy", 104, player.AttackType.sword, new Vector3(0, 60, 0));
		boss7._eventID = 7;
		Scene("Scene1", Obj("Story", boss7), talk, 7, "Stage7Alchemist", 1, "Stage7AlchemistEnd", "STORY7_1", "STORY7_2", "STORY7_3");
		player boss10 = Unit("Boss10", bosses.transform, "Enemy", 201, Attack(201), new Vector3(0, 60, 0));
		Boss20_Event boss20 = Make<Boss20_Event>("Boss20", bosses);
		player yhp = Unit("YHPBoss", boss20.transform, "Enemy", 3, player.AttackType.sword, new Vector3(0, 60, 0));
		yhp._eventID = 20;
		yhp.gameObject.SetActive(true); // the template's units are on (the template itself is kept off)
		boss20._char1 = Unit("YHPShadow1", boss20.transform, "Enemy", 3, player.AttackType.sword, new Vector3(-60, 60, 0)).gameObject;
		boss20._char2 = Unit("YHPShadow2", boss20.transform, "Enemy", 3, player.AttackType.sword, new Vector3(60, 60, 0)).gameObject;
		GameObject story20 = Obj("Story", boss20);
		EventManager end20 = Scene("Scene2", story20, talk, 20, null, 0, "Stage20End", "STORY20_3", "STORY20_4");
		end20._myUnityPurchase = heroButtons[2];
		end20.gameObject.SetActive(false);
		Scene("Scene1", story20, talk, 20, "Stage20YHPSkill", 1, null, "STORY20_1", "STORY20_2")._nextScene = end20.gameObject;
		player lich = Unit("Boss30", bosses.transform, "Enemy", 203, Attack(203), new Vector3(0, 60, 0));
		lich._bossHero = lich._useSkill = lich._idleSkill = true;
		lich._charSN = 7;
		lich._charSK = 0.5f;
		foreach (player b in new[] { boss7, boss10, yhp, lich }) b._eventBoss = true;
		gm._playerList = heroes.Select(h => h.gameObject).ToList();
		gm._gmMapMN = Make<GMMapMN>("GMMapMN", map);
		gm._gmMapMN.gameObject.AddComponent<SwitchMapTile>()._mapTiles = Objs("MapTile", gm._gmMapMN, 4);
		WeaponListManager weapons = Make<WeaponListManager>("WeaponListManager", map);
		weapons._arrowList1 = Projectiles("Arrow", weapons);
		weapons._MagicList1 = Projectiles("Magic", weapons);
		gm._weaponListMN = weapons;
		// Editor helpers left in the scene; they act at level load: a gate placed off the tile grid, a tree
		// drawn in front by its height, an effect's render order, and the export of the item catalogue.
		TileEditor gate = Make<TileEditor>("Gate", gm._gmMapMN.GetComponent<SwitchMapTile>()._mapTiles[0]);
		gate.transform.localPosition = new Vector3(123, -47, 5);
		gate._x = gate._y = 40;
		gate._scaleX = gate._scaleY = gate._ScaleZ = 1;
		gate._tileName = "GateTile";
		Make<SpriteRenderer>("GateSprite", gate);
		Make<TreeTileEditor>("Tree", map).transform.localPosition = new Vector3(-300, 250, 0);
		RendererSet aura = Obj("Aura", map).AddComponent<SpriteRenderer>().gameObject.AddComponent<RendererSet>();
		aura._mat = new Material();
		aura._renderQueue = 3100;
		aura._renderSort = 5;
		aura._renderLayer = "Effect";
		Make<MakeTextFile>("MakeTextFile", null);
		Button(Obj("GiveUpGame", ui), start, "GiveUpGame");
		gm._goldPopUp = Obj("_goldPopUp", ui, false);
		gm._goldPopUpText = Label("_goldPopUpText", gm._goldPopUp);
		Button(Obj("CloseGoldPopUp", gm._goldPopUp), start, "CloseGoldPopUp");
		gm._fireRainForHero = Obj("_fireRainForHero", map, false);
		gm._fireRainForHero.AddComponent<Shadol_skill1>();

		// The save, sign-in and page managers.
		SerialData save = Make<SerialData>("SerialData", null);
		save._heroUIList = heroButtons.Select(b => b.gameObject).ToList();
		Make<SocialMN>("SocialMN", null);
		Make<FacebookMN>("FacebookMN", null);
	}

	// Skill objects per _charSN, clones for hero 2, Shadol's effect, HolyShield's missiles.
	static void BuildHeroSkills(List<player> heroes, GameObject prefabs) {
		foreach (player h in heroes) {
			switch (h._charSN) {
			case 1:
				CudaSkill1 cuda = h._skillForPlayerOBJ.AddComponent<CudaSkill1>();
				cuda._myUnit = h;
				cuda._pool = h.transform.parent;
				cuda._myArrow = Obj("CudaArrow", prefabs);
				cuda._myArrow.AddComponent<WeaponArrow>()._use = true; // a fired copy flies at once
				break;
			case 2:
				h._dummy1 = Dummy(h, "1");
				h._dummy2 = Dummy(h, "2");
				break;
			case 3:
				h._skillForPlayerOBJ.AddComponent<Shadol_skill1>();
				h._skillChkForShadol = true;
				h._skillForShadl = Effect("_skillForShadl", h);
				break;
			case 4:
				GameObject area = Obj("AreaHit", h._skillForPlayerOBJ);
				BoxCollider box = area.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(300, 300, 300);
				area.AddComponent<Anolta_skill1>()._player = h;
				break;
			case 6:
				h._holyShiled = true;
				h._pool = h.transform.parent;
				h._misile0 = Obj("HolyMisile0", prefabs);
				h._misile1 = Obj("HolyMisile1", prefabs);
				h._misile2 = Obj("HolyMisile2", prefabs);
				foreach (GameObject m in new[] { h._misile0, h._misile1, h._misile2 }) m.AddComponent<HolyShieldMisile>();
				break;
			}
		}
	}

	// The attack of a unit of the server's unit table (its "class").
	static player.AttackType Attack(int statusID) => statusID switch {
		2 or 7 or 102 => player.AttackType.arrow,
		5 or 6 or 103 or 203 => player.AttackType.magic,
		_ => player.AttackType.sword
	};

	// A clone for hero 2's skill: a copy of the unit that does not count toward the wave (_skillDummy off).
	static GameObject Dummy(player h, string n) {
		player d = Unit(h.name + "Clone" + n, h.transform.parent, "Player", 9999, h._attackType, h.transform.localPosition);
		d._skillDummy = false;
		d._myHeroNum = h._myHeroNum;
		// Its own stats (YHP's), no table row: nothing reloads them over the HP and attack the skill gives.
		d._StatAR = d._charAR = 4;
		d._StatAS = d._charAS = 1.1f;
		d._StatCR = d._charCR = 0.1f;
		d._StatBA = d._charBA = 0.15f;
		d._charMV = 1;
		d._charDR = 100;
		d.gameObject.AddComponent<YHP_dummy_timer>()._timer = 10f; // seconds on the field
		return d.gameObject;
	}

	// A unit (hero or enemy): tag, collider, player, Animator and its effects (UnitEffectMN with walking,
	// attack, hit, stun, bash, range ring, HP bar with child(1) the bar, pooled damage labels). Starts off.
	static player Unit(string name, Transform parent, string tag, int statusID, player.AttackType type, Vector3 pos) {
		GameObject o = Obj(name, parent, false);
		o.tag = tag;
		o.transform.localPosition = pos;
		o.AddComponent<BoxCollider>().size = new Vector3(60, 60, 60);
		player p = o.AddComponent<player>();
		p._statusID = statusID;
		p._attackType = type;
		p._weaponNum = type == player.AttackType.arrow ? 2 : type == player.AttackType.magic ? 1 : 0;
		if (tag == "Enemy") p._charAR = type == player.AttackType.sword ? 5 : 16; // the table's range reaches heroes only
		p._anim = o.AddComponent<Animator>();
		p._timerForRayLim = 0.2f;
		p._disForFindEnemy = 2f;
		UnitEffectMN e = Make<UnitEffectMN>("Effect", o);
		p._effectMN = e;
		e._playerST = p;
		e._walking = Obj("_walking", e, false);
		e._attack = Obj("_attack", e, false);
		e._stunEff = Obj("_stunEff", e, false);
		e._attackRagne = Obj("_attackRagne", e, false);
		e._attacked = Effect("_attacked", e);
		e._bashEff = Effect("_bashEff", e);
		HPbarShow bar = Make<HPbarShow>("_hpBarObj", e);
		bar._barBg = Make<SpriteRenderer>("_barBg", bar).gameObject;
		bar._bar = Make<SpriteRenderer>("_bar", bar).gameObject;
		bar._timerForLim = 0.5f;
		bar._timer2ForLim = 1.5f;
		bar._timer3ForLim = 0.5f;
		e._hpBarObj = bar.gameObject;
		DmgEffectMN dmg = Make<DmgEffectMN>("_dmgEffectMN", e);
		e._dmgEffectMN = dmg;
		dmg._gradNormalTop = Color.white;
		dmg._gradNormalBottom = new Color(1f, 0.8f, 0f);
		dmg._gradTop = Color.gray;
		dmg._gradBottom = Color.gray;
		dmg._dmgList = Enumerable.Range(0, 5).Select(i => {
			GameObject l = Effect("Dmg" + i, dmg, 1f);
			l.AddComponent<UILabel>();
			Tween<TweenPosition>(l);
			Tween<TweenAlpha>(l);
			return l;
		}).ToList();
		p._skillForPlayerOBJ = Effect("_skillForPlayerOBJ", p);
		p._lvEff = Effect("_lvEff", p);
		p._healEffect = Effect("_healEffect", p);
		p._holyShiledEff = Obj("_holyShiledEff", p, false);
		return p;
	}

	// The item menu: ItemManager's weapon and armour grids (each under its list panel), the detail view
	// (child(0) ItemSwordMN), the message box and the sell/absorb popups.
	static ItemSwordMN BuildItems(MenuSwitcher menu, ItemSeletor atSlot, ItemSeletor hpSlot, GameObject prefabs) {
		ItemManager items = Make<ItemManager>("ItemManager", null);
		Transform itemMenu = menu._ItemMenu.transform;
		items._itemParentAT = Make<UIGrid>("_itemParentAT", Obj("WeaponList", itemMenu)).transform;
		items._itemParentHP = Make<UIGrid>("_itemParentHP", Obj("ArmorList", itemMenu, false)).transform;
		items._itemView = Obj("_itemView", itemMenu);
		ItemSwordMN view = Make<ItemSwordMN>("ItemSwordMN", items._itemView);
		items._itemSwordMN = view;
		items._itemMessageBox = Toast("_itemMessageBox", items);
		Objs("Icon", Obj("Icons", items._itemMessageBox), 4, false); // child 1: item, gold, orb, diamond
		items._ItemSourceList = Catalogue(prefabs);
		foreach (ItemSeletor slot in new[] { atSlot, hpSlot }) // the hero's slots: one picture (its name) per catalogue item
			slot._itemList = items._ItemSourceList.Select(o => { UILabel l = Label(o.name, slot); l.text = o.name; l.gameObject.SetActive(false); return l.gameObject; }).ToList();
		items._popUpSellObj = Obj("_popUpSellObj", itemMenu, false);
		items._popUpSellText = Label("_popUpSellText", items._popUpSellObj);
		Button(Obj("SellItem", items._popUpSellObj), view, "SellItem");
		Button(Obj("SellNo", items._popUpSellObj), view, "PopUpSellObj");
		items._popUpAbsorbObj = Obj("_popUpAbsorbObj", itemMenu, false);
		items._popUpAbsorbText = Label("_popUpAbsorbText", items._popUpAbsorbObj);
		Button(Obj("ItemAbsorb", items._popUpAbsorbObj), view, "ItemAbsorb");
		Button(Obj("AbsorbNo", items._popUpAbsorbObj), view, "PopUpAbsorbObj");
		items._itmeMenuTitle = Label("_itmeMenuTitle", itemMenu);
		foreach (string fn in new[] { "SwordItemButton", "ArmorItemButton", "CloseItemMenu" }) Button(Obj(fn, itemMenu), menu, fn);
		items._itemNumber = Label("_itemNumber", itemMenu);
		// The collection: a panel of the item menu, one ItemSlotMN per catalogue item (ItemManager fills them).
		GameObject collection = Obj("Collection", itemMenu, false);
		Activate(Obj("OpenCollection", itemMenu), collection, true);
		Activate(Obj("CloseCollection", collection), collection, false);
		Transform slots = Make<UIGrid>("ItemSlots", collection).transform;
		for (int i = 1; i <= items._ItemSourceList.Count; i++) {
			ItemSlotMN slot = Make<ItemSlotMN>("ItemSlot" + i, slots);
			slot._starList = Objs("_starList", slot, 5, false);
			slot._btnObj = Button(Obj("GetDiareward" + i, slot), slot, "GetDiareward");
			Widgets(slot);
			items._itemSlotList.Add(slot);
		}

		view._ATSlot = atSlot;
		view._HPSlot = hpSlot;
		view._lvItems = Obj("_lvItems", Obj("UpgradePanel", view));
		view._lvBtn = Button(Obj("_lvBtn", view._lvItems), view, "ItemUpgrade");
		view._sellBTN = Button(Obj("_sellBTN", view), view, "PopUpSellObj");
		view._equipBTN = Button(Obj("_equipBTN", view), view, "SetEquip");
		view._clearBTN = Button(Obj("_clearBTN", view), view, "SetClear");
		view._maxItems = Obj("_maxItems", view._lvItems.transform.parent); // the absorb offer at the level cap
		view._maxValue = Label("_maxValue", view._maxItems);
		Button(Obj("AbsorbBTN", view._maxItems), view, "PopUpAbsorbObj");
		view._starList = Objs("_starList", view, 5, false);
		Widgets(view);
		return view;
	}

	// A story scene under parent: its lines about the unit with _eventID id, a hook sent at line `at`, one at the end.
	static EventManager Scene(string name, UnityEngine.Object parent, UILabel text, int id, string mid, int at, string end, params string[] lines) {
		EventManager e = Make<EventManager>(name, parent);
		e._EventID = id;
		e._mainText = text;
		e._textList = lines.ToList();
		e._middieTrigger = mid != null;
		e._middleTriggerName = mid;
		e._middleTriggerNum = at;
		e._specialEvent = end != null;
		e._eventName = end;
		return e;
	}

	// A pool of projectiles for the arrow and magic attacks (WeaponArrow), off until fired.
	static List<GameObject> Projectiles(string name, Component pool) {
		List<GameObject> list = Objs(name, pool, 10, false);
		foreach (GameObject o in list) o.AddComponent<WeaponArrow>();
		return list;
	}

	// The item prefabs, one per row of the catalogue (Resources/Data.txt, the export of these prefabs):
	// ItemSwordItem with the row's values, a collider, child 1 the sell mark, child 2 the "equipped" bar
	// (child 1 its UILabel).
	static List<GameObject> Catalogue(GameObject prefabs) {
		string[] rows = ((TextAsset)Resources.Load("Data")).text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		string[] head = rows[0].Trim().Split(',');
		return rows.Skip(1).Select(row => {
			string[] v = row.Trim().Split(',');
			ItemSwordItem item = Make<ItemSwordItem>(v[2], prefabs);
			for (int i = 0; i < head.Length; i++) {
				if (head[i] == "Name") continue; // the localized name; NameCode is the key
				string field = head[i] == "NameCode" ? "_name" : head[i].Length == 2 ? "_" + head[i].ToLower() : "_" + char.ToLower(head[i][0]) + head[i].Substring(1);
				FieldInfo f = typeof(ItemSwordItem).GetField(field);
				f.SetValue(item, Convert.ChangeType(v[i], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
			item._type = item._equipType == 99 ? 1 : 0;
			item._atSave = item._at; // the level-1 stats the upgrades grow from
			item._hpSave = item._hp;
			item.gameObject.AddComponent<BoxCollider>();
			Make<UISprite>("Icon", item);
			Obj("SellMark", item, false);
			GameObject bar = Obj("Equipped", item, false);
			Obj("Bar", bar);
			Label("Wearer", bar);
			return item.gameObject;
		}).ToList();
	}

	// An item slot of the hero panel: one picture per catalogue item, 5 stars, the sword/bow/staff icons.
	static ItemSeletor Slot(string name, UnityEngine.Object parent) {
		ItemSeletor s = Make<ItemSeletor>(name, parent);
		s._starList = Objs("_starList", s, 5, false);
		s._atIconList = Objs("_atIconList", s, 3, false);
		return s;
	}

	// A level-up button that shows whether it can be afforded (NowSelectedBTN, UISprite, UIButton).
	static NowSelectedBTN SelectButton(string name, Component parent, string fn) {
		NowSelectedBTN b = Make<NowSelectedBTN>(name, parent);
		b._enable = Color.white;
		b._disable = Color.gray;
		b.gameObject.AddComponent<UISprite>();
		b.gameObject.AddComponent<UIButton>();
		Button(b.gameObject, parent, fn);
		return b;
	}

	// A yes/no popup whose buttons are aimed at run time.
	static MsgPopUpMN MsgPopUp(string name, UnityEngine.Object parent) {
		MsgPopUpMN m = Make<MsgPopUpMN>(name, parent);
		m._text = Label("_text", m);
		m._yesBtn = Button(Obj("_yesBtn", m), m, null).GetComponent<UIButtonMessage>();
		m._noBtn = Button(Obj("_noBtn", m), m, null).GetComponent<UIButtonMessage>();
		m.gameObject.SetActive(false);
		return m;
	}

	// ---- placeholder makers ----

	// A parent is any object of the hierarchy: a GameObject or one of its components.
	static GameObject Obj(string name, UnityEngine.Object parent, bool active = true) {
		GameObject o = new GameObject(name);
		if (parent != null) {
			o.transform.parent = parent is GameObject g ? g.transform : ((Component)parent).transform;
			o.transform.localPosition = Vector3.zero; // a scene keeps local values under its parent
			o.transform.localScale = Vector3.one;
		}
		if (!active) o.SetActive(false);
		return o;
	}

	static T Make<T>(string name, UnityEngine.Object parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

	static UILabel Label(string name, UnityEngine.Object parent) => Make<UILabel>(name, parent);

	static List<GameObject> Objs(string name, UnityEngine.Object parent, int n, bool active = true) =>
		Enumerable.Range(0, n).Select(i => Obj(name + i, parent, active)).ToList();

	// A tween as it sits in a scene: off until a script plays it.
	static T Tween<T>(UnityEngine.Object o) where T : UITweener {
		T t = (o as GameObject ?? ((Component)o).gameObject).AddComponent<T>();
		t.enabled = false;
		return t;
	}

	// An effect that switches itself off after a while (EffectOff), off at start.
	static GameObject Effect(string name, UnityEngine.Object parent, float seconds = 0.5f) {
		GameObject o = Obj(name, parent, false);
		o.AddComponent<EffectOff>()._timerForLim = seconds;
		return o;
	}

	// A fading message: TweenAlpha on the object, its UILabel on child(0).
	static GameObject Toast(string name, UnityEngine.Object parent) {
		GameObject o = Obj(name, parent);
		Tween<TweenAlpha>(o);
		Label(name + "Label", o);
		return o;
	}

	// A popup window: child(0) the background (TweenAlpha, UILabel), child(1) the window (TweenScale).
	static GameObject Popup(string name, UnityEngine.Object parent) {
		GameObject o = Obj(name, parent);
		Tween<TweenAlpha>(Label(name + "BG", o));
		Tween<TweenScale>(Obj(name + "Window", o));
		return o;
	}

	// An NGUI button: a collider to be tapped and a UIButtonMessage sending functionName to target.
	static GameObject Button(GameObject o, Component target, string functionName) {
		o.AddComponent<BoxCollider>();
		UIButtonMessage m = o.AddComponent<UIButtonMessage>();
		m.target = target.gameObject;
		m.functionName = functionName;
		return o;
	}

	// An NGUI button whose onClick calls the method itself (it reaches an object that is off).
	static void Click(GameObject o, EventDelegate.Callback call) {
		o.AddComponent<BoxCollider>();
		o.AddComponent<UIButton>().onClick.Add(new EventDelegate(call));
	}

	// An NGUI button that shows (state true) or hides target (UIButtonActivate).
	static void Activate(GameObject o, GameObject target, bool state) {
		o.AddComponent<BoxCollider>();
		UIButtonActivate a = o.AddComponent<UIButtonActivate>();
		a.target = target;
		a.state = state;
	}

	static void Hide(params GameObject[] objects) {
		foreach (GameObject o in objects) o?.SetActive(false);
	}

	static void Set(Component c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);

	// Fills every unset widget field of c (GameObject, Transform, NGUI widget or tween) with a blank
	// placeholder named after the field, under `under` (c's object by default).
	static void Widgets(Component c, UnityEngine.Object under = null) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject)) f.SetValue(c, Obj(f.Name, under ?? c));
			else if (t == typeof(Transform)) f.SetValue(c, Obj(f.Name, under ?? c).transform);
			else if (typeof(UIWidget).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t) || t == typeof(UIInput) || t == typeof(UIGrid)) {
				Component w = Obj(f.Name, under ?? c).AddComponent(t);
				if (w is UITweener tween) tween.enabled = false;
				f.SetValue(c, w);
			}
		}
	}
}
