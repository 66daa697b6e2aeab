/*
 * Runs the game's scripts through EngineLoop and checks pools, pickups, track pieces and effects
 * after a set number of frames or seconds. Every test first builds its scene with Scene.BuildPlay,
 * Scene.BuildStart or EngineLoop.Clear, then advances time with EngineLoop.Step, Steps or Run.
 * Checks such as special == null use the engine's Object equality, under which a destroyed object
 * compares equal to null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void BoosterPoolBoostsPlayerAndReturns()
	{
		Scene.BuildPlay(2);
		Assert.Equal(2, Scene.Named("Booster(Clone)").Count);
		Assert.Empty(Scene.Named("Booster"));
		GameObject near = Booster.Create(new Vector3(0, -70, 0), Quaternion.identity);
		EngineLoop.Steps(2);
		// A booster at y -70 is taken within two steps, and the burst effect then sits at the
		// booster's point with z moved to -20.
		Assert.False(near.active);
		Assert.True(Player.Singleton.boostLeft > 0);
		Assert.Single(Scene.sound.played);
		Assert.Equal(new Vector3(0, -70, -20), Scene.Named("BoostPickupAnim")[0].transform.position);

		Booster.Create(new Vector3(0, 1000, 0), Quaternion.identity);
		Booster.Create(new Vector3(0, 1000, 0), Quaternion.identity);
		// The taken booster is back in the pool, so the two far boosters use both copies and a
		// third request throws instead of growing the pool.
		Assert.Throws<ArgumentOutOfRangeException>(() => Booster.Create());
		PoolManager.resetPools();
		Assert.Equal(0, Scene.Shown("Booster(Clone)"));
	}

	[Fact]
	public void BoosterOutOfReachStays()
	{
		Scene.BuildPlay();
		GameObject far = Booster.Create(new Vector3(0, -90, 0), Quaternion.identity);
		EngineLoop.Steps(2);
		Assert.True(far.active);
		Assert.Equal(0f, Player.Singleton.boostLeft);
	}

	[Theory]
	[InlineData(-100, true)]
	[InlineData(-115, false)]
	public void SpecialPicksUpWithin50OfALink(float y, bool picked)
	{
		Scene.BuildStart();
		Player.Singleton.specialPickedUp = false;
		bool ground = Ground.special;
		GameObject special = Scene.Make("Special", null, 0, y);
		special.AddComponent<Special>();
		EngineLoop.Step();
		Assert.Equal(picked, Player.Singleton.specialPickedUp);
		// Ground.special was read before the step, so a pickup shows as a change from that value;
		// at y -100 the pickup, that change and the destruction all happen in one step, and at
		// -115 none of them does.
		Assert.Equal(picked, Ground.special != ground);
		Assert.Equal(picked, special == null);
	}

	[Fact]
	public void BulletDamagesRockBlobAndReturns()
	{
		Scene.BuildPlay();
		PauseManager.Paused = false;
		Assert.Equal(50, Scene.Named("Bullet(Clone)").Count);
		BlobShape blob = Scene.MakeBlob(0, -200, b => { b.health = 5; b.Initialize(new BlackRockShapes { numberOfPoints = 6, minimumDistance = 25, maximumDistance = 75 }); });
		GameObject bullet = Bullet.Create(new Vector3(0, -100, 10), Quaternion.identity);
		EngineLoop.Run(0.3f);
		Assert.False(bullet.active);
		Assert.Equal(4, blob.health);
	}

	[Fact]
	public void BulletOutOfLifeNeitherDamagesNorMoves()
	{
		Scene.BuildPlay();
		PauseManager.Paused = false;
		BlobShape blob = Scene.MakeBlob(0, -200, b => { b.health = 5; b.Initialize(new BlackRockShapes { numberOfPoints = 6, minimumDistance = 25, maximumDistance = 75 }); });
		EngineLoop.Step();
		GameObject bullet = Bullet.Create(new Vector3(0, blob.collider.bounds.max.y + 3, 10), Quaternion.identity);
		// Life is set through reflection to 0.001 with the bullet 3 above the blob's top; the
		// bullet must expire in the next step without moving or doing damage.
		typeof(Bullet).GetField("life", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bullet.GetComponent<Bullet>(), 0.001f);
		Vector3 start = bullet.transform.position;
		EngineLoop.Step();
		Assert.False(bullet.active);
		Assert.Equal(5, blob.health);
		Assert.Equal(start, bullet.transform.position);
	}

	[Fact]
	public void BulletHoldsUnderPauseAndExpiresAfterASecond()
	{
		Scene.BuildPlay();
		GameObject bullet = Bullet.Create(new Vector3(0, 0, 10), Quaternion.identity);
		PauseManager.Paused = true;
		EngineLoop.Run(1.5f);
		Assert.True(bullet.active);
		Assert.Equal(0f, bullet.transform.position.y);
		PauseManager.Paused = false;
		// Paused time does not count: after 1.5 s under pause the bullet has neither moved nor
		// expired, and once running it expires between 0.9 and 1.1 s.
		EngineLoop.Run(0.9f);
		Assert.True(bullet.active);
		EngineLoop.Run(0.2f);
		Assert.False(bullet.active);
	}

	[Fact]
	public void TrackPoolHandsOutFiveSections()
	{
		Scene.BuildPlay();
		Scene.AddTrackPool();
		List<TrackSection> sections = new List<TrackSection>();
		for (TrackSection ts; (ts = TrackSection.Create(TrackPiece.MIDDLE)) != null; ) sections.Add(ts);
		Assert.Equal(5, sections.Count);
		Assert.Equal(new[] { false, true, false }, new[] { sections[0].left.active, sections[0].middle.active, sections[0].right.active });
		for (int i = 0; i < 5; i++) sections[i].T.position = new Vector3(0, -100 * i, 0);
		// Sections sit at y 0 down to -400 in steps of 100; height -130 maps to the section at
		// -100 and -460 maps to none.
		Assert.Same(sections[1], TrackSection.TrackSectionsAtHeight(-130));
		Assert.Null(TrackSection.TrackSectionsAtHeight(-460));
		TrackSection.DeactivateTrack(sections[1]);
		// A second deactivation must not free the section again: after it one Create reuses the
		// section and the next Create returns null.
		TrackSection.DeactivateTrack(sections[1]);
		Assert.Null(TrackSection.TrackSectionsAtHeight(-130));
		TrackSection again = TrackSection.Create(TrackPiece.LEFT_RIGHT);
		Assert.Same(sections[1], again);
		Assert.Equal(new[] { true, false, true }, new[] { again.left.active, again.middle.active, again.right.active });
		Assert.Null(TrackSection.Create(TrackPiece.TRIPLE));
		TrackSection.Reset();
		Assert.Equal(0, Scene.Shown("TrackSection(Clone)"));
	}

	/// <summary>
	/// Each string lists the left, middle and right lanes. In these rows a cap shows on a lane this
	/// piece has and its neighbour lacks, and a NONE neighbour gives no caps; for example, RIGHT
	/// between LEFT and MIDDLE caps the right lane at both ends.
	/// </summary>
	[Theory]
	[InlineData(TrackPiece.LEFT_MIDDLE, TrackPiece.LEFT_RIGHT, TrackPiece.NONE, "FTF", "FFF")]
	[InlineData(TrackPiece.TRIPLE, TrackPiece.NONE, TrackPiece.MIDDLE_RIGHT, "FFF", "TFF")]
	[InlineData(TrackPiece.RIGHT, TrackPiece.LEFT, TrackPiece.MIDDLE, "FFT", "FFT")]
	public void TrackCapsOffWhereLanesCarryOn(TrackPiece type, TrackPiece prev, TrackPiece next, string starts, string endings)
	{
		EngineLoop.Clear();
		TrackSection ts = Scene.MakeTrackSection(false);
		ts.SetType(type);
		ts.SetPrevious(prev);
		ts.SetNext(next);
		Assert.Equal(starts, string.Concat(Array.ConvertAll(ts.starts, s => s.active ? "T" : "F")));
		Assert.Equal(endings, string.Concat(Array.ConvertAll(ts.endings, s => s.active ? "T" : "F")));
	}

	[Fact]
	public void GoldClusterDropsPickupsAndReusesCopies()
	{
		Scene.BuildPlay();
		Assert.Equal(24, Scene.With<GoldCluster>().Count);
		GameObject first = GoldCluster.Create("GD");
		first.transform.position = new Vector3(0, -300, 0);
		first.GetComponent<GoldCluster>().Activate();
		List<GameObject> pickups = Scene.Named("Pickup(Clone)");
		Assert.Equal(new[] { new Vector3(-20, -300, 0), new Vector3(0, -290, 0), new Vector3(20, -280, 0) }, pickups.ConvertAll(p => p.transform.position));
		Assert.All(pickups, p => Assert.Same(Level.Singleton.transform, p.transform.parent));
		GameObject second = GoldCluster.Create("GD");
		Assert.NotSame(first, second);
		GoldCluster.Reset();
		Assert.False(first.active || second.active);
		Assert.Same(first, GoldCluster.Create("GD"));
	}

	[Fact]
	public void GoldWaveStacksNuggetsTenApart()
	{
		Scene.BuildPlay();
		GameObject wave = Scene.Make("GoldWave");
		wave.AddComponent<GoldCluster>();
		Scene.Add<GoldWave>(wave, w => { w.GoldNugget = Resources.Load("Prefabs/Pickup"); w.numberOfNuggets = 4; w.yOffset = 5; });
		EngineLoop.Step();
		List<Vector3> nuggets = new List<Vector3>();
		foreach (Transform n in wave.transform) nuggets.Add(n.localPosition);
		// Four nuggets with yOffset 5 stack at y 5, 15, 25 and 35, the fourth lies at x 100·sin
		// 0.3, and Size equals the top nugget's 35.
		Assert.Equal(new[] { 5f, 15f, 25f, 35f }, nuggets.ConvertAll(n => n.y));
		Assert.Equal(100 * Mathf.Sin(0.3f), nuggets[3].x, 3);
		Assert.Equal(35f, wave.GetComponent<GoldCluster>().Size);
	}

	[Fact]
	public void GoldClusterUIDrawsAnIconOverEachChild()
	{
		EngineLoop.Clear();
		GameObject ui = Scene.Make("GoldClusterUI", null, 50, 50);
		Scene.Make("Nugget", ui.transform, 15, 0);
		Scene.Make("Nugget", ui.transform, 0, 30);
		ui.AddComponent<GoldClusterUI>();
		EngineLoop.DrawGizmos();
		// Each expected rect is 10 less than its child on both axes: x 55 and 40 against 50+15 and
		// 50, and y 40 and 70 against 50 and 50+30.
		Assert.Equal(new[] { 55f, 40f }, Gizmos.drawn.ConvertAll(r => r.x));
		Assert.Equal(new[] { 40f, 70f }, Gizmos.drawn.ConvertAll(r => r.y));
	}

	[Fact]
	public void BlobBuildsFanAndEdgeMeshes()
	{
		Scene.BuildStart();
		BlobShape blob = Scene.MakeBlob(0, -200, b => b.Initialize(new BlackRockShapes { numberOfPoints = 6, minimumDistance = 25, maximumDistance = 75 }));
		EngineLoop.Step();
		Mesh mesh = blob.GetComponent<MeshFilter>().sharedMesh;
		// 144 indices make 48 triangles, the edge curve's 98 vertices are twice the fan's 49, and
		// the collider holds the very same mesh object.
		Assert.Equal(49, mesh.vertices.Length);
		Assert.Equal(144, mesh.triangles.Length);
		Assert.Same(mesh, blob.GetComponent<MeshCollider>().sharedMesh);
		Assert.Equal(98, blob.curve.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		Assert.InRange(blob.highestDistance, 25, 75);
		Assert.Equal(10f, blob.transform.position.z);
	}

	[Fact]
	public void BlobWithInitIsDestroyedAfterASecond()
	{
		Scene.BuildStart();
		BlobShape blob = Scene.MakeBlob(0, 0, b => b.init = true);
		EngineLoop.Step();
		Assert.Equal(41, blob.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		// The blob must outlive the first step plus 0.9 s and be gone 0.1 s later; both null
		// checks rely on destroyed-aware equality.
		EngineLoop.Run(0.9f);
		Assert.True(blob != null);
		EngineLoop.Run(0.1f);
		Assert.True(blob == null);
	}

	[Fact]
	public void BoostBurstGrowsFadesAndRestarts()
	{
		Scene.BuildPlay();
		BoostPickupAnim burst = Scene.Named("BoostPickupAnim")[0].GetComponent<BoostPickupAnim>();
		BoostPickupAnim.Spawn(new Vector3(30, 40, 0));
		Assert.Equal(new Vector3(30, 40, -20), burst.transform.position);
		Assert.True(burst.circle.renderer.enabled);
		EngineLoop.Steps(15);
		// After 15 steps the circle has grown from 10 to 55 wide with line alpha 0.75, and by 30
		// steps both renderers are off.
		Assert.Equal(55f, burst.circle.width, 3);
		Assert.Equal(0.75f, burst.lines.color.a, 3);
		EngineLoop.Steps(15);
		Assert.False(burst.circle.renderer.enabled || burst.lines.renderer.enabled);
		BoostPickupAnim.Spawn(Vector3.zero);
		Assert.True(burst.circle.renderer.enabled);
		Assert.Equal(10f, burst.circle.width);
	}

	[Fact]
	public void BouncyIconsAreReusedOnceReady()
	{
		Scene.BuildPlay();
		Scene.AddBouncyIcon();
		Func<List<BouncyIcon>> icons = Scene.With<BouncyIcon>;
		BouncyIcon.Create("gold");
		BouncyIcon.Create("boost");
		Assert.Equal(2, icons().Count);
		Assert.All(icons(), i => Assert.False(i.ready));
		EngineLoop.Run(1);
		Assert.All(icons(), i => Assert.True(i.transform.position.y > 0));
		EngineLoop.Run(1.1f);
		Assert.All(icons(), i => Assert.True(i.ready && !i.collider.enabled));
		BouncyIcon.Create("magnet");
		// Once both icons are ready, a third Create reuses one of them, so the count stays 2.
		Assert.Equal(2, icons().Count);
	}

	[Fact]
	public void AutoDestructReadiesAndDestroysAfterItsTime()
	{
		Scene.BuildStart();
		Preloader.ready = false;
		AutoDestruct a = Scene.Add<AutoDestruct>(new GameObject("Effect"), x => x.time = 0.5f);
		EngineLoop.Step();
		Assert.True(Preloader.ready);
		EngineLoop.Run(0.45f);
		// With time 0.5 the effect survives the first step plus 0.45 s and is destroyed 0.1 s
		// later; the first step already sets Preloader.ready.
		Assert.True(a != null);
		EngineLoop.Run(0.1f);
		Assert.True(a == null);
	}
}
