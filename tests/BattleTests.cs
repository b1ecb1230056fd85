// Battle from the start: stages won and lost, bosses, the eight hero skills, touch control, story events.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BattleTests {
	static GameData D => GameData.Instance;
	static GM G => GameData.Instance._gmSt;

	// A new player plays from the saved stage `stage` (LoginGift resumes it), past tutorial, intro and notices.
	static PlayScene Battle(int stage = 1) {
		var p = new PlayScene().NewPlayer();
		G._nowStage = stage;
		PlayScene.Send("SkipTotu", "OnClick");
		PlayScene.Send("IntroManager", "SkipIntro");
		p.Play();
		Assert.True(p.RunUntil(() => D._noticeMN._use));
		while (D._noticeMN._use) PlayScene.Send("CloseNotice", "OnClick");
		return p;
	}

	static player Unit(string name) => PlayScene.Obj(name).GetComponent<player>();

	// A touch on the object, as UICamera reports it (a ray straight down the view).
	static void Press(string name) {
		Vector3 pos = PlayScene.Obj(name).transform.position;
		Physics.Raycast(new Ray(new Vector3(pos.x, pos.y, pos.z - 10f), Vector3.forward), out RaycastHit hit, 20f);
		UICamera.lastHit = hit;
		Host.SetMouseButton(0, true);
	}

	[Fact]
	public void Stage_is_won_to_the_next_stage_and_lost_stages_are_played_again() {
		using var p = Battle();
		player hero = PlayScene.Start._heroPlayers[0];
		HPbarShow bar = hero._effectMN._hpBarObj.GetComponent<HPbarShow>();
		Assert.True(p.RunUntil(() => hero._charHP < hero._charHPSave));
		Assert.Equal(300 * hero._charHP / hero._charHPSave, bar._bar.transform.parent.GetChild(1).localScale.y, 2);
		Assert.True(bar._use);
		Assert.True(p.RunUntil(() => G._nowStage == 2, 30));
		Assert.True(G._gmMapMN._move);
		Assert.Equal("2", G._uiMN._UILabelList[0].text);
		Assert.True(D._playerTotalGold > 0);
		Assert.Equal(D._playerTotalGold.ToString("#,###"), G._uiMN._UILabelList[3].text);
		Assert.Contains(G._coinMN._coinList, c => c.GetComponent<CoinAnimEnd>()._use);
		Assert.Contains(G._enemyList, e => e.GetComponent<player>()._effectMN._dmgEffectMN._dmgList[0].GetComponent<UILabel>().text != "");
		// Stage 2: every enemy is back, a level up; the hero is whole at his place.
		Assert.Equal(6, G._nowEnemyScore);
		Assert.All(G._enemyList, e => Assert.Equal(e.GetComponent<player>()._StatHp * 1.2f, e.GetComponent<player>()._charHP, 2));
		Assert.Equal(hero._charHPSave, hero._charHP);
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		p.Frames(2);
		Assert.Equal(player.PlayerState.walk, hero._playerState);
		// The last hero falls: stage 2 again.
		hero._charDG = 0;
		hero.SetDamage(1e6f, G._enemyList[0], false, 1, false);
		Assert.True(p.RunUntil(() => G._gmMapMN._move));
		Assert.Equal(2, G._nowStage);
		Assert.True(hero.gameObject.activeSelf);
		Assert.Equal(hero._charHPSave, hero._charHP);
	}

	[Fact]
	public void Hits_follow_dodge_armour_knockback_stun_shield_and_gold_rules() {
		using var p = Battle();
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		player hero = PlayScene.Start._heroPlayers[0], e = Unit("Enemy0");
		p.Frames(2);
		e._StatHp = 1000;
		e.CalStat();
		e._charDG = 0;
		e._charDF = 25;
		e._charMF = 2; // resists knockback and stun
		long gold = D._playerTotalGold;
		e.SetDamage(100, hero.gameObject, true, 1, true);
		Assert.Equal(1000 - 100 * (1 - Mathf.Atan(1f) * 0.6f), e._charHP, 2);
		Assert.Equal("100.00", e._effectMN._dmgEffectMN._dmgList[0].GetComponent<UILabel>().text);
		Assert.Equal(gold + 2, D._playerTotalGold); // (stage 1 + _s_goldR 1) a hit
		Assert.False(e._move);
		Assert.NotEqual(player.PlayerState.stun, e._playerState);
		// The damage ad raises hits on enemies; knockback and stun when not resisted.
		D._damageRateForAds = 0.5f;
		e._charMF = -1;
		e._charDF = 0;
		float hp = e._charHP;
		e.SetDamage(100, hero.gameObject, true, 1, true);
		Assert.Equal(hp - 150, e._charHP, 2);
		Assert.True(e._move);
		Assert.Equal(player.PlayerState.stun, e._playerState);
		// A dodge is a miss (gold is paid all the same); a shield blocks all.
		e._charDG = 1;
		hp = e._charHP;
		e.SetDamage(100, hero.gameObject, false, 1, false);
		Assert.Equal(hp, e._charHP);
		Assert.Equal("miss", e._effectMN._dmgEffectMN._dmgList[2].GetComponent<UILabel>().text);
		Assert.Equal(gold + 6, D._playerTotalGold);
		e._charDG = 0;
		e._holy = true;
		e.SetDamage(100, hero.gameObject, false, 1, false);
		Assert.Equal(hp, e._charHP);
		e._holy = false;
		// A killing blow pays twice more; the enemy leaves on the next frame.
		int score = G._nowEnemyScore;
		e.SetDamage(1e6f, hero.gameObject, false, 1, false);
		Assert.Equal(gold + 6 + 2 + 4, D._playerTotalGold);
		Assert.True(e._dieChk);
		p.Frames(2);
		Assert.False(e.gameObject.activeSelf);
		Assert.Equal(score - 1, G._nowEnemyScore);
		// While the map moves, nothing is hurt.
		G._gmMapMN._move = true;
		hp = hero._charHP;
		hero.SetDamage(100, G._enemyList[1], false, 1, false);
		Assert.Equal(hp, hero._charHP);
	}

	[Fact]
	public void Boss_stage_has_a_time_limit_an_ad_for_more_time_and_giving_up() {
		using var p = Battle(10);
		StageMN st = G._stageMN;
		BossAttackMN help = D._bossAttackMN;
		Assert.True(st._bossLive);
		Assert.Equal(1, st._bossNum);
		Assert.Equal("Boss10(Clone)", D._nowBoss.name);
		Assert.Contains(D._nowBoss.gameObject, G._enemyList);
		Assert.Equal(1, G._nowEnemyScore);
		Assert.True(help._SkillIcon.activeSelf);
		// The help offer: an ad for more time.
		PlayScene.Send("_SkillIcon", "OnClick");
		Assert.False(help._SkillIcon.activeSelf);
		Assert.True(help.PopUpObj.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("BOSS_ATTACK1", help._titleMSG.text);
		float left = st._timerForBossLim;
		PlayScene.Send("SetBossSkill", "OnClick");
		Assert.Equal(left + D._bossTimerForAds, st._timerForBossLim);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(help.PopUpObj.activeSelf);
		Assert.Equal("BOSS_ATTACK_RESULT1", G._uiMN._messageText.text);
		Assert.True(help._timeEffect.activeSelf);
		// An ad not watched to the end gives nothing; closing the offer resumes the game.
		help.MakingSkill();
		Advertisement.NextResult = ShowResult.Skipped;
		PlayScene.Send("SetBossSkill", "OnClick");
		Assert.Equal(left + D._bossTimerForAds, st._timerForBossLim);
		Assert.Equal("BOSS_ATTACK_FAIL1", G._uiMN._messageText.text);
		help.MakingSkill();
		PlayScene.Send("ClosePop", "OnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(help.PopUpObj.activeSelf);
		// Giving up is refused while the map moves; against a living boss it goes back a stage.
		PlayScene.Send("GiveUpGame", "OnClick");
		Assert.Equal(10, G._nowStage);
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		PlayScene.Send("GiveUpGame", "OnClick");
		Assert.Equal(9, G._nowStage);
		Assert.False(st._bossLive);
		Assert.True(PlayScene.Start._moveStop);
		Assert.Equal(6, G._nowEnemyScore);
		// Stage 10 again: the time runs out and the boss sends the heroes back to stage 9.
		G.GameOver(true);
		Assert.True(st._bossLive);
		st._timerForBossLim = 0.5f;
		Assert.True(p.RunUntil(() => G._nowStage == 9));
		Assert.False(st._bossLive);
		p.Frames(2);
		Assert.False(PlayScene.Shown("Boss10(Clone)"));
	}

	[Fact]
	public void Hero_skills_of_all_eight_kinds() {
		using var p = Battle();
		for (int i = 0; i < 7; i++) D._heroHaveChk[i] = 1;
		G.GameOver(false);
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		G._targetChk = false; // the sides hold still: only the skills hit
		player[] h = PlayScene.Start._heroPlayers.ToArray();
		Assert.Equal(7, G._playerList.Count);
		foreach (GameObject o in G._playerList.Concat(G._enemyList)) o.GetComponent<player>()._charDG = 0;
		player e = Unit("Enemy0");
		e._StatHp = 10000;
		e.CalStat();
		// 0: power hit and the camera's kick.
		h[0]._target = e.gameObject;
		h[0].SetSkill();
		Assert.Equal(10000 - h[0]._charAT * h[0]._charSkVal1, e._charHP, 2);
		Assert.True(G._camTween.enabled);
		p.Frames(20);
		Assert.Equal(Vector3.zero, G._camTween.transform.localPosition);
		// 1: Cuda's arrow flies to the target.
		float hp = e._charHP;
		h[1]._target = e.gameObject;
		h[1].SetSkill();
		Vector3 aim = PlayScene.Obj("CudaArrow(Clone)").GetComponent<WeaponArrow>()._dirVec; // from Cuda, not the prefab
		Assert.True(Vector3.Distance((e.transform.position - h[1].transform.position).normalized, aim) < 1e-4f);
		Assert.True(p.RunUntil(() => e._charHP < hp));
		Assert.Equal(hp - h[1]._charAT * h[1]._charSkVal1, e._charHP, 2);
		// 2: YHP's two clones join the heroes for a while.
		h[2].SetSkill();
		Assert.True(h[2]._dummy1.activeSelf && h[2]._dummy2.activeSelf);
		Assert.Contains(h[2]._dummy1, G._playerList);
		Assert.Equal(h[2]._charHP * h[2]._charSkVal1, h[2]._dummy1.GetComponent<player>()._charHP, 2);
		// 3: Shadol's strike.
		hp = e._charHP;
		h[4]._target = e.gameObject;
		h[4].SetSkill();
		p.Frames(1);
		Assert.Equal(hp - h[4]._charAT, e._charHP, 2);
		h[1]._target = h[4]._target = null;
		// 4: Anolta's area hit on the enemies around him.
		h[3].transform.position = e.transform.position;
		p.Frames(1);
		hp = e._charHP;
		h[3].SetSkill();
		p.Frames(1);
		Assert.Equal(hp - h[3]._charAT * h[3]._charSkVal1, e._charHP, 2);
		// 5: heal every hero; 6: holy shield on every hero for a while.
		h[0]._charHP = 1;
		h[5].SetSkill();
		Assert.Equal(1 + h[5]._charAT * h[5]._charSkVal1, h[0]._charHP, 2);
		h[6].SetSkill();
		Assert.All(G._playerList, o => Assert.True(o.GetComponent<player>()._holy));
		h[0].SetDamage(100, e.gameObject, false, 1, false);
		Assert.Equal(1 + h[5]._charAT * h[5]._charSkVal1, h[0]._charHP, 2);
		Assert.True(p.RunUntil(() => !h[0]._holy && !h[2]._dummy1.activeSelf));
		Assert.DoesNotContain(h[2]._dummy1, G._playerList.Where(o => o.activeInHierarchy));
		// 7: the lich (stage 30), a boss hero: his fire rain hits every hero.
		G._nowStage = 29;
		G.GameOver(true);
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		player lich = D._nowBoss;
		Assert.Same(lich, G._fireRainForHero.GetComponent<Shadol_skill1>()._myOnwer);
		lich._useSkill = G._targetChk = false;
		Assert.True(p.RunUntil(() => !G._fireRainForHero.activeSelf));
		foreach (player x in h) { x._charHP = 1000; x._charDG = 0; x._holy = false; } // HOLYSHIELD may have shielded them again
		lich.SetSkill();
		p.Frames(1);
		Assert.All(h.Where(x => x.gameObject.activeSelf && !x._dieChk), x => Assert.Equal(1000 - lich._charAT, x._charHP, 2));
	}

	[Fact]
	public void Touch_selects_a_hero_sets_its_target_and_orders_a_move() {
		using var p = Battle();
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		player hero = Unit("DARKMIRROR");
		GameObject marker = PlayScene.Obj("NowTarget");
		// Hold the hero, slide onto an enemy, let go: that enemy is its target and it attacks.
		Press("DARKMIRROR");
		p.Frames(1);
		Assert.Same(hero, D._nowSelected);
		Assert.Equal(0.01f, Time.timeScale);
		Assert.True(PlayScene.Shown("_cetnerObj"));
		Assert.Same(hero, PlayScene.Obj("UIUnitInfo").GetComponent<UIUnitInfo>()._playerST);
		Press("Enemy3");
		p.Frames(1);
		Host.SetMouseButton(0, false);
		UICamera.lastHit = default;
		p.Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PlayScene.Shown("_cetnerObj"));
		Assert.Equal("Enemy3", hero._target.name);
		Assert.False(hero._moveOrder);
		Assert.Equal(PlayScene.Obj("Enemy3").transform.position, marker.transform.position);
		// Hold the hero, slide to open ground, let go: it walks there.
		Press("DARKMIRROR");
		p.Frames(1);
		UICamera.lastHit = default;
		UICamera.lastEventPosition = new Vector2(640, 500);
		p.Frames(1);
		Host.SetMouseButton(0, false);
		p.Frames(1);
		Assert.True(hero._moveOrder);
		Assert.True((UICamera.mainCamera.ScreenToWorldPoint(new Vector3(640, 500, 0)) - hero._moveVector).magnitude < 0.05f); // the camera may kick
		Assert.Null(hero._target);
		Assert.Equal(new Vector3(10000, 10000, 0), marker.transform.position);
		Vector3 from = hero.transform.position;
		p.Frames(25);
		Assert.True((hero._moveVector - hero.transform.position).sqrMagnitude < (hero._moveVector - from).sqrMagnitude);
	}

	[Fact]
	public void Story_scenes_hold_the_battle_then_stage_7_and_20_hooks_run() {
		using var p = Battle(6);
		G.GameOver(true); // stage 6 won: the stage 7 story
		D._eventSkipSpeed = 0.2f; // seconds of real time a line
		CameraManager cam = G._camMN;
		UIManager ui = G._uiMN;
		Assert.False(G._targetChk);
		p.Frames(2);
		Assert.True(ui._talkAnim.activeSelf);
		Assert.Equal("STORY7_1", PlayScene.Obj("_talkText").GetComponent<UILabel>().text);
		Assert.True(cam._chk);
		Assert.Equal(0f, Time.timeScale); // the zoom pauses the game
		Assert.Same(cam._PivotPool, cam._mainObj.parent);
		Assert.True(p.RunUntil(() => ui._UIObjList[3].activeSelf, 3)); // the alchemist hint, mid-scene
		Assert.True(p.RunUntil(() => G._targetChk, 5));
		Assert.False(ui._UIObjList[3].activeSelf);
		Assert.StartsWith("이제 알케미스트", ui._messageText.text);
		Assert.False(ui._talkAnim.activeSelf);
		Assert.False(PlayScene.Shown("Story"));
		Assert.Same(cam._BasicPool, cam._mainObj.parent);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(p.RunUntil(() => !G._gmMapMN._move));
		Assert.Equal(7, G._nowStage);
		// The story's end hides only its own holder: the boss fights on, and its fall wins stage 7.
		player boss7 = D._nowBoss;
		Assert.True(boss7.gameObject.activeInHierarchy);
		Assert.Equal(1, G._nowEnemyScore);
		boss7._charDG = 0;
		boss7.SetDamage(1e6f, PlayScene.Start._heroPlayers[0].gameObject, false, 1, false);
		Assert.True(p.RunUntil(() => G._nowStage == 8, 8));
		// Stage 20: YHP shows his clones, then joins the party and the stage is won.
		G._nowStage = 19;
		G.GameOver(true);
		Assert.False(G._targetChk);
		Boss20_Event boss20 = GameObject.Find("Boss20(Clone)").GetComponent<Boss20_Event>();
		Assert.True(p.RunUntil(() => boss20._char1.activeSelf && boss20._char2.activeSelf, 3));
		Assert.Contains(boss20._char2, G._enemyList);
		Assert.True(p.RunUntil(() => G._nowStage == 21, 8));
		Assert.StartsWith("강력한 검사인 Y.H.P", ui._messageText.text);
		Assert.Same(Unit("YHP"), PlayScene.Obj("UIUnitInfo").GetComponent<UIUnitInfo>()._playerST);
	}
}
