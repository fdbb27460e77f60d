/*
 * Checks the rules beneath the player actions one at a time: wave tables, boss spawns,
 * once-per-press input, HQ repair and gunfire, store price steps, tower range, bullet flight and
 * push, and the achievement box. Tests needing the shared game's device or content run inside
 * Play.Run. The tower and bullet tests build objects without a device and call them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace OffenseDefense.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each row gives a difficulty, a wave, a texture slot, and the expected group count and
        /// group size. For example, difficulty 2 at wave 14 gives 58 farmer groups of 6, spawned
        /// every 30000 / 58 ≈ 517 ms.
        /// </summary>
        [Theory]
        [InlineData(1f, 4, (int)TextureID.farmer, 9u, 5u)]
        [InlineData(1f, 20, (int)TextureID.farmer, 25u, 1u)]
        [InlineData(2f, 14, (int)TextureID.farmer, 58u, 6u)]
        [InlineData(1f, 2, (int)TextureID.bowman, 2u, 2u)]
        [InlineData(1f, 21, (int)TextureID.bowman, 40u, 7u)]
        [InlineData(1f, 3, (int)TextureID.knight, 0u, 1u)]
        [InlineData(1f, 7, (int)TextureID.knight, 7u, 2u)]
        [InlineData(1f, 13, (int)TextureID.cow, 10u, 2u)]
        [InlineData(1f, 9, (int)TextureID.bomb, 3u, 1u)]
        [InlineData(1f, 8, (int)TextureID.evilHamburger, 2u, 1u)]
        [InlineData(0.5f, 7, (int)TextureID.gunman, 0u, 0u)]
        [InlineData(1f, 9, (int)TextureID.snipar, 1u, 1u)]
        public void NextWaveTables(float difficulty, uint wave, int slot, uint groups, uint size) => Play.Run(() =>
        {
            var s = Play.Match(difficulty);
            // NextWave builds the following wave, so starting from wave - 1 yields the table of
            // the wave named.
            Play.Set(s, "wave", wave - 1);
            Play.Call(s, "NextWave");

            Assert.Equal(groups, Play.Get<uint[]>(s, "enemyGroupsToSpawn")[slot]);
            Assert.Equal(size, Play.Get<uint[]>(s, "enemyGroupsNumParticipators")[slot]);
            // A slot with no groups has no interval to check.
            if (groups > 0)
                Assert.Equal(30000f / groups, Play.Get<float[]>(s, "edSpawnTimes")[slot], 3);
        });

        [Theory]
        [InlineData(17u, typeof(Missingno))]
        [InlineData(25u, typeof(Mercy))]
        public void BossesSpawnFromTheirOwnTextureSlot(uint wave, Type boss) => Play.Run(() =>
        {
            var s = Play.Match();
            Play.Set(s, "wave", wave - 1);
            Play.Call(s, "NextWave");
            // One 1 ms step spawns the boss.
            Play.Step(s, 1);

            var e = Play.Enemies(s).Single(x => x.GetType() == boss);
            // Bosses share slots with other names in TextureID: Missingno uses hamburger's 8 and
            // Mercy uses rock's 14. The width must come from that slot.
            Assert.Equal(Play.Get<Texture2D[]>(s, "textures")[e.ID].Width, e.width);
        });

        [Fact]
        public void ButtonsAndKeysFireOncePerPress() => Play.Run(() =>
        {
            var key = new KeyPressed();
            // KeyPressed is true only on the frame a key goes down, not while held.
            Assert.Equal(new[] { false, true, false, false, true }, new[] { false, true, true, false, true }.Select(key.Pressed));

            var click = new ButtonPressed();
            // ButtonPressed is true on the release after a press. Reset drops a pending press.
            Assert.Equal(new[] { false, false, true, false }, new[] { true, true, false, false }.Select(click.Pressed));
            click.Pressed(true);
            click.Reset();
            Assert.False(click.Pressed(false));

            // Button at (10, 10). Its hit area runs x 10–109 and y 10–31.
            var button = new Button(Play.Device, Color.Red, Color.White, new Vector2(10, 10), "b", 5, 100, "tip", 22);
            // 0 is outside, 1 is hovered (even while held), and 2 is a release after a press
            // inside.
            Assert.Equal(0, button.Pressed(new Vector2(9, 10), false));
            Assert.Equal(1, button.Pressed(new Vector2(10, 10), false));
            Assert.Equal(0, button.Pressed(new Vector2(110, 31), false));
            Assert.Equal(1, button.Pressed(new Vector2(109, 31), true));
            Assert.Equal(2, button.Pressed(new Vector2(50, 20), false));
            // A press that moves outside while held is dropped, so the release inside only hovers.
            button.Pressed(new Vector2(50, 20), true);
            button.Pressed(new Vector2(50, 50), true);
            Assert.Equal(1, button.Pressed(new Vector2(50, 20), false));
        });

        [Fact]
        public void HqRepairStopsAtItsMaximumAndShootsPerGunman() => Play.Run(() =>
        {
            var hq = Play.Hq(Play.EmptyMatch());
            hq.health = 80;
            // 80 + 50 stops at the maximum of 100.
            hq.Repair(50);
            Assert.Equal(100f, hq.health);

            var enemys = new List<Enemy>();
            var bullets = new List<Bullet>();
            hq.peopleWhoAreShooting = 4;
            // Time spent with no enemies stores no shot. Only 1000 ms with an enemy present gives
            // four bullets, one per gunman.
            hq.Update(1000, ref enemys, ref bullets);
            hq.Update(0, ref enemys, ref bullets);
            enemys.Add(new Farmer(new Dimension2D(100, 32), new Vector2(300, 200)));
            hq.Update(0, ref enemys, ref bullets);
            Assert.Empty(bullets);
            hq.Update(1000, ref enemys, ref bullets);
            hq.Update(0, ref enemys, ref bullets);
            Assert.Equal(4, bullets.Count);
        });

        [Fact]
        public void StoreAndHqPricesStepUpAndMatchTheirTooltips() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var hq = Play.Hq(s);
            var menu = Play.Get<BuyMenu>(s, "bmenu");
            Play.Click(s, 740, 25);
            s.money = 100000;
            Func<string, ulong> buy = name =>
            {
                var button = Play.Get<Button>(menu, name);
                // The tooltip's last word is the price. Any purchase must charge exactly that.
                string shown = button.toolTipText.Substring(button.toolTipText.LastIndexOf(' ') + 1);
                ulong before = s.money;
                Play.Click(s, (int)button.Position.X + 5, (int)button.Position.Y + 5);
                if (s.money != before)
                    Assert.Equal(shown, (before - s.money).ToString());
                return before - s.money;
            };

            // Each health step adds 100, taking the maximum from 100 to 500.
            Assert.Equal(new ulong[] { 25, 35, 50, 70 }, Enumerable.Range(0, 4).Select(i => buy("uHealth")));
            Assert.Equal(500, hq.MaxHealth);
            // Ten gunmen cost 500 each and the eleventh 750. Click damage rises by 5 and then
            // jumps.
            Assert.Equal(Enumerable.Repeat(500ul, 10).Append(750ul), Enumerable.Range(0, 11).Select(i => buy("uExtraGunman")));
            Assert.Equal(new ulong[] { 100, 105, 110, 115, 120, 125, 155, 190 }, Enumerable.Range(0, 8).Select(i => buy("uClickDamage")));
            // The sixth speed purchase is refused: 0.59 + 5 × 0.5 = 3.09.
            Assert.Equal(new ulong[] { 100, 100, 100, 100, 100, 0 }, Enumerable.Range(0, 6).Select(i => buy("uBulletSpeed")));
            Assert.Equal(3.09f, hq.bulletSpeed, 3);
            Assert.Equal(new ulong[] { 500, 1000 }, Enumerable.Range(0, 2).Select(i => buy("uBulletDamage")));
            // Repair charges nothing at full health.
            Assert.Equal(0ul, buy("uRepair"));
            hq.health = 1;
            Assert.Equal(25ul, buy("uRepair"));
        });

        [Fact]
        public void TowerAimsAtTheNearestEnemyInsideItsRange()
        {
            var tower = new UraniumShooter(new Dimension2D(32, 40), new Vector2(400, 200));
            // Places a 100×32 farmer at each spot and returns FindEnemy's index.
            Func<Vector2[], int> find = spots =>
            {
                var enemys = spots.Select(p => (Enemy)new Farmer(new Dimension2D(100, 32), p)).ToList();
                return (int)Play.Call(tower, "FindEnemy", enemys);
            };

            // The range reaches 290 each way from x 400 and 180 each way from y 220, bounds left out.
            Assert.Equal(1, find(new[] { new Vector2(200, 100), new Vector2(350, 300), new Vector2(690, 220), new Vector2(500, 400), new Vector2(110, 200) }));
            // (689, 41) is 289 and 179 away, just inside both bounds.
            Assert.Equal(1, find(new[] { new Vector2(200, 100), new Vector2(689, 41) }));
            // Both spots lie on a bound, so none qualifies.
            Assert.Equal(-1, find(new[] { new Vector2(690, 220), new Vector2(400, 40) }));
        }

        [Fact]
        public void BulletsFlyHitAndPush()
        {
            // The aim (30, 40) has length 50. At 0.5 px/ms, 10 ms moves 5 px: (3, 4).
            var bullet = new Bullet(4, Vector2.Zero, new Vector2(30, 40), 0.5f, 3);
            bullet.Update(10);
            Assert.Equal(3f, bullet.pos.X, 3);
            Assert.Equal(4f, bullet.pos.Y, 3);
            Enemy farmer = new Farmer(new Dimension2D(100, 32), new Vector2(50, 20));
            // 3 damage leaves the farmer at 7 and the rock at 997, and neither call returns true.
            Assert.False(bullet.AttackEnemy(ref farmer));
            Assert.Equal(7f, farmer.health);
            Building rock = new Rock(new Dimension2D(24, 48), Vector2.Zero);
            Assert.False(bullet.AttackBuilding(ref rock));
            Assert.Equal(997f, rock.health);

            // Its 7 damage takes the farmer's last 7 health, and the 15 px push along the shot
            // moves x 50 to 35.
            Assert.True(new PushBullet(22, new Vector2(100, 36), new Vector2(0, 36), 1, 7).AttackEnemy(ref farmer));
            Assert.Equal(new Vector2(35, 20), farmer.pos);
            farmer.pos = new Vector2(50, 430);
            // Pushes are clamped so the farmer stays within y 0 to 450 − 32 = 418.
            new PushBullet(22, Vector2.Zero, new Vector2(0, 100), 1, 1).AttackEnemy(ref farmer);
            Assert.Equal(450 - 32, farmer.pos.Y);
            farmer.pos = new Vector2(50, 10);
            new PushBullet(22, new Vector2(0, 100), Vector2.Zero, 1, 1).AttackEnemy(ref farmer);
            Assert.Equal(0f, farmer.pos.Y);
        }

        [Fact]
        public void AchievementBoxFitsItsTextAndIsDismissedByAClickOnIt() => Play.Run(() =>
        {
            var a = new AchievementSystem();
            a.UpdateAchievement(25, Play.Device);
            var box = Play.Get<Texture2D>(a, "aTex");
            // The box is centred on 800×450: (800 − 439) / 2 = 180.5 becomes 181, and (450 − 58) /
            // 2 = 196.
            Assert.Equal(new Point(439, 58), new Point(box.Width, box.Height));
            var shown = Play.Get<object>(a, "ca");
            Assert.Equal(new Vector2(181, 196), Play.Get<Vector2>(shown, "pos"));
            // A second achievement does not replace the one shown.
            a.UpdateAchievement(7, Play.Device);
            Assert.Same(shown, Play.Get<object>(a, "ca"));

            // A press moved out of the box and released back inside does not dismiss it.
            a.Update(new Dimension2D(300, 220), true);
            a.Update(new Dimension2D(10, 10), true);
            a.Update(new Dimension2D(300, 220), false);
            Assert.NotNull(Play.Get<object>(a, "ca"));
            // A click at (177, 192), 4 px above and left of the box's position, dismisses it.
            a.Update(new Dimension2D(177, 192), true);
            a.Update(new Dimension2D(177, 192), false);
            Assert.Null(Play.Get<object>(a, "ca"));
        });
    }
}
