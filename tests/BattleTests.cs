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
}
