using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	const string HP = "FightMainWnd/AnchorTopLeft/SliderHP/LabelHP";
	const string Dead = "FightLoseWnd/AnchorTop/LabelDead";

	LocalPlayer Run(bool wanted, params Item[] items)
	{
		StartGame();
		Data.Package.List.AddRange(items);
		StartRun(wanted ? new[] { 5 } : new int[0]);
		return Singleton<UnitManager>.Instance.LocalPlayer;
	}

	static int Stars() => Enumerable.Range(0, 10).Count(i => Shown("FightMainWnd/AnchorTop/GridLevel/" + i));

	static Unit Police()
	{
		GameLevel.Instance.AddFraction(2);
		// both turn keys held: the player brakes to a stop while the level-1 police car arrives
		Do("key A down");
		Do("key D down");
		Do("wait 2.2");
		return Singleton<UnitManager>.Instance.PoliceCar.First();
	}

	[Fact]
	public void ScoreThresholdsRaiseTheWantedLevelItsStarsAndItsChasers()
	{
		Run(false);
		GameLevel level = GameLevel.Instance;
		level.AddFraction(30);
		// no wanted level before quest 5 is done
		Assert.Equal(0, level.Level);
		Data.Quest.Add(5);
		int[] at = { 2, 20, 40, 70, 110, 150, 170, 220, 270, 320 };
		for (int i = 0; i < at.Length; i++)
		{
			level.AddFraction(at[i] - 1 - level.Fraction);
			Assert.Equal(i, level.Level);
			level.AddFraction(1);
			Assert.Equal(i + 1, level.Level);
			Assert.Equal(i + 1, Stars());
			if (i == 0)
			{
				Assert.NotNull(Police());
				Assert.Null(Singleton<UnitManager>.Instance.Fly);
			}
		}
		Do("wait 2.5");
		Assert.NotNull(Singleton<UnitManager>.Instance.Fly);
		Assert.NotEmpty(Singleton<UnitManager>.Instance.Tank);
	}

	[Fact]
	public void BuffsApplyOnceKeepForTheirTimeRepeatEachDeltaAndARepeatOverridesTheFirst()
	{
		LocalPlayer player = Run(false, new Item { ID = 3, Num = 1 }, new Item { ID = 4, Num = 1 });
		player.Hurt(800);
		Do("click FightMainWnd/AnchorBottom/ButtonItem1");
		Assert.Equal("500/1000", Text(HP));
		// a repeat of a non-overriding buff while it is on is ignored
		player.AddBuff(2);
		player.AddBuff(2);
		Do("wait 1");
		Assert.Equal("800/1000", Text(HP));
		Do("click FightMainWnd/AnchorBottom/ButtonItem0");
		player.Hurt(300);
		Do("wait 3");
		PoolPrefabHelper.SpawnPrefab("Shield", player.Transform.position);
		Do("trigger Shield");
		Do("wait 3");
		player.Hurt(300);
		Assert.Equal("800/1000", Text(HP));
		Do("wait 2.5");
		player.Hurt(300);
		Assert.Equal("500/1000", Text(HP));
		// no shipped buff is of the Delta type, so the repair row is made one
		BuffBase repair = Singleton<BuffBaseManager>.Instance.GetItem(2);
		repair.Type = (int)EBuffType.Delta;
		repair.Time = 1500;
		repair.Delta = 1000;
		player.Hurt(400);
		player.AddBuff(repair);
		Do("wait 3");
		Assert.Equal("700/1000", Text(HP));
	}

	[Fact]
	public void DamageLowersHitPointsAndZeroKillsWithExplosionScoreAndRemoval()
	{
		LocalPlayer player = Run(true);
		Unit police = Police();
		police.Transform.position = player.Transform.position + Vector3.right * 2;
		police.Hurt(150);
		Assert.Equal(50, police.GetCurrentHP());
		int score = GameLevel.Instance.Fraction;
		police.Hurt(60);
		Assert.True(police.Dead);
		Assert.False(police.Hurt(10));
		Assert.Equal(score + 10, GameLevel.Instance.Fraction);
		Assert.DoesNotContain(police, Singleton<UnitManager>.Instance.PoliceCar);
		Assert.NotNull(GameObject.Find("Fx_Fire_Bomb"));
		// the blast hurts the player 2 units away
		Assert.Equal("950/1000", Text(HP));
		Do("wait 4");
		Assert.False(police.UnitInfo.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Fx_Fire_Bomb"));
		player.Hurt(300);
		Assert.Equal("650/1000", Text(HP));
		// a tanker rammed blows up too: the crash's 20 to 99, then the blast's 50
		// (traffic is bound to a path as the tiles do, here one that starts and ends at the player)
		PoolUnitHelper.SpawnUnit(2008).GetComponent<MoveToPoints>().Bind(new List<Transform> { player.Transform, player.Transform });
		Do("collide Tanker01");
		Assert.InRange(player.GetCurrentHP(), 650 - 149, 650 - 70);
		player.Hurt(700);
		Do("wait 4.5");
		Assert.True(player.Dead);
		Assert.Same(player, Singleton<UnitManager>.Instance.LocalPlayer);
		Assert.True(player.UnitInfo.gameObject.activeSelf);
	}

	[Fact]
	public void APoliceCarBesideASlowPlayerFillsTheArrestMeterUntilArrest()
	{
		LocalPlayer player = Run(true);
		// one police car at level 1, so that only the parked one fills the meter
		Singleton<LevelBaseManager>.Instance.GetItem(1).PoliceCar = 1;
		Unit police = Police();
		UISlider meter = player.UnitInfo.UnitNameBox.SliderCatch;
		Assert.False(meter.gameObject.activeSelf);
		// the stand-in has no collisions, so the police car is parked against the player
		police.CarController.enabled = false;
		police.Transform.position = player.Transform.position + Vector3.right;
		Do("wait 1.5");
		Assert.True(meter.gameObject.activeSelf);
		Assert.InRange(meter.value, 0.4f, 0.6f);
		Do("key A up");
		Do("wait 1.5");
		Assert.False(meter.gameObject.activeSelf);
		Do("key A down");
		Do("wait 2");
		police.Transform.position = player.Transform.position + Vector3.right;
		Do("wait 2.8");
		Assert.False(Shown("FightLoseWnd"));
		Do("wait 0.4");
		Assert.True(Shown("FightLoseWnd"));
		Assert.StartsWith("您被捕了!", Text(Dead));
	}

	[Fact]
	public void AnAirborneCarTakesDamageAndOneBelowTheWorldIsLostInTheWater()
	{
		LocalPlayer player = Run(false);
		// the stand-in has no gravity: the car is put in the air, then below the world
		player.CarController.airborne = true;
		Do("wait 0.9");
		Assert.Equal("800/1000", Text(HP));
		player.CarController.airborne = false;
		Do("wait 1");
		Assert.Equal("800/1000", Text(HP));
		player.Transform.position += Vector3.down * 11;
		Do("wait 0.5");
		Assert.True(player.Dead);
		Assert.StartsWith("落水!", Text(Dead));
	}

	[Fact]
	public void PoolsHandBackDespawnedInstancesInsteadOfMakingNewOnes()
	{
		// shielded: the police reach the stopped player, and an arrest would end the run
		Run(true, new Item { ID = 6, Num = 1 }).God = true;
		List<UnitInfo> cars = Object.FindObjectsOfType<UnitInfo>().Where(u => u.UnitType == EUnitType.RAMDOM_CAR).ToList();
		Unit police = Police();
		UnitNameBox box = police.UnitInfo.UnitNameBox;
		police.Hurt(1000);
		Transform fx = GameObject.Find("Fx_Fire_Bomb").transform;
		Do("wait 4.5");
		Assert.Null(box.Target);
		int boxes = WindowsRoot.HUD.transform.childCount;
		GameLevel.Instance.AddFraction(155 - GameLevel.Instance.Fraction);
		Do("wait 2.5");
		Assert.Equal(boxes, WindowsRoot.HUD.transform.childCount);
		Assert.NotNull(Singleton<UnitManager>.Instance.Fly.UnitInfo.UnitNameBox.Target);
		// the wreck handed back out takes a name box of its own, not the fly's
		Assert.Same(police.Transform, PoolUnitHelper.SpawnUnit(1002));
		Assert.Same(police.Transform.Find("UnitBoxTarget"), police.UnitInfo.UnitNameBox.Target);
		Do("click FightMainWnd/AnchorBottom/ButtonItem3");
		Assert.Same(fx, GameObject.Find("Fx_Fire_Bomb").transform);
		Do("key A up");
		Do("key D up");
		Do("wait 8");
		Assert.Contains(cars, c => c.gameObject.activeSelf && c.transform.position.z > 150);
	}

	[Fact]
	public void TheWorldLaysMatchingTilesAroundThePlayerAndDespawnsTheFarOnes()
	{
		Run(false);
		ProceduralWorld world = ProceduralWorld.Instance;
		GameObject behind = world.TilesExise(new Int2(0, -1)).prefab;
		Do("wait 3");
		Int2 at = world.CurrentXZ;
		Assert.Equal(1, at.y);
		Assert.Null(world.TilesExise(new Int2(0, -1)));
		// despawned, or already handed out again for the new row ahead
		Assert.True(!behind.activeSelf || behind.transform.position.z == 200);
		for (int x = at.x - 1; x <= at.x + 1; x++)
		{
			for (int y = at.y - 1; y <= at.y + 1; y++)
			{
				GameObject tile = world.TilesExise(new Int2(x, y)).prefab;
				Assert.Equal(new Vector3(x * 100, 0, y * 100), tile.transform.position);
				ProceduralTilesInfo info = tile.GetComponent<ProceduralTilesInfo>();
				if (x < at.x + 1)
					Assert.Equal(info.Right, world.TilesExise(new Int2(x + 1, y)).prefab.GetComponent<ProceduralTilesInfo>().Left);
				if (y < at.y + 1)
					Assert.Equal(info.Top, world.TilesExise(new Int2(x, y + 1)).prefab.GetComponent<ProceduralTilesInfo>().Bottom);
			}
		}
	}

	[Fact]
	public void TablesLoadFromTheirCompressedFilesWithTheRowForAKey()
	{
		StartGame();
		BuffBase shield = Singleton<BuffBaseManager>.Instance.GetItem(1);
		Assert.Equal(("护盾", 1, 5000, "GOD", 1), (shield.Desc, shield.Type, shield.Time, shield.AttribEffect, shield.Override));
		Assert.Null(Singleton<BuffBaseManager>.Instance.GetItem(99));
		Assert.Equal(1004, Singleton<LevelBaseManager>.Instance.GetItem(10).Fly);
		Assert.Equal(380, Singleton<MonsterAttribManager>.Instance.GetItem(1002, 10).HPMax);
	}
}
