/*
 * Drives the game through whole player actions and checks the visible results: choosing a
 * difficulty, a wave reaching the HQ, clicking enemies, placing and removing buildings, buying
 * upgrades, ending a wave, losing, and taking screenshots. Each test runs inside Play.Run on the
 * shared game thread. Most tests build a match with Play.Match or Play.EmptyMatch, advance it with
 * Play.Step and Play.Click, and read private fields by name through Play.Get. Tests that need
 * Main's own loop call Play.Start and RunOneFrame instead, with Mouse.SetPosition and Play.Press
 * supplying input. Play.Run clears held keys after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OffenseDefense.Tests
{
    /// <summary>
    /// One test for each thing a player does.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheDifficultyMenuAndItsTooltips() => Play.Run(() =>
        {
            var game = Play.Start();
            var buttons = Play.Get<Button[]>(game, "difficultyButtons");

            // The menu has eight buttons stacked 30 px apart from (275, 160), so button i sits at
            // y 160 + 30i.
            Assert.Equal(8, buttons.Length);
            for (int i = 0; i < buttons.Length; i++)
                Assert.Equal(new Vector2(275, 160 + 30 * i), buttons[i].Position);

            // Puts the pointer 10 px into the fifth button, at y 160 + 120 + 10 = 290, and one
            // frame of Main's loop then reads it.
            Mouse.SetPosition(300, 160 + 30 * 4 + 10);
            game.RunOneFrame();
            var tip = Play.Get<ToolTip>(game, "difftt");
            Assert.True(tip.draw);
            // The tooltip carries the hovered button's own text.
            Assert.Equal(buttons[4].toolTipText, Play.Get<string>(tip, "text"));
        });

        [Fact]
        public void ChosenDifficultyScalesTheFirstWave() => Play.Run(() =>
        {
            var game = Play.Start();
            // "Life is tough", 1.8 times Normal's 3 groups of 3 farmers.
            var button = Play.Get<Button[]>(game, "difficultyButtons")[4];
            var spot = button.Position + new Vector2(10, 10);
            Mouse.SetPosition((int)spot.X, (int)spot.Y);
            // Feeds the button a press directly. The next frame sees the mouse released over it,
            // which completes the click and leaves the menu.
            button.Pressed(spot, true);
            game.RunOneFrame();

            Assert.False(Play.Get<bool>(game, "isSelectingDifficulty"));
            var s = Play.Get<SpawnSystem>(game, "system");
            // 1.8 × 3 = 5.4 gives 5 groups of 5 farmers, and the spawn interval is 30000 / 5 =
            // 6000 ms.
            Assert.Equal(5u, Play.Get<uint[]>(s, "enemyGroupsToSpawn")[(int)TextureID.farmer]);
            Assert.Equal(5u, Play.Get<uint[]>(s, "enemyGroupsNumParticipators")[(int)TextureID.farmer]);
            Assert.Equal(6000f, Play.Get<float[]>(s, "edSpawnTimes")[(int)TextureID.farmer]);
            // One more frame must run the new match without throwing.
            game.RunOneFrame();
        });

        [Fact]
        public void WaveWalksToTheHqAndDamagesIt() => Play.Run(() =>
        {
            var s = Play.Match();
            var hq = Play.Hq(s);
            // A 16 ms step spawns the first group of three, leaving 2 of 3 groups.
            Play.Step(s, 16);
            var farmers = Play.Enemies(s).ToList();
            Assert.Equal(3, farmers.Count);
            Assert.Equal(2u, Play.Get<uint[]>(s, "enemyGroupsToSpawn")[(int)TextureID.farmer]);

            // They start up to 206 px left of the field and walk 80 px a second.
            for (int i = 0; i < 120; i++)
                Play.Step(s, 100);
            // After 12 s every farmer stands flush against the HQ's left edge and attacks it.
            Assert.All(farmers, f => Assert.True(f.isAttacking && f.pos.X + f.width == hq.pos.X));
            Assert.True(hq.health < 100);

            // Clears the farmers so any further HQ damage comes from the bowman alone.
            Play.Enemies(s).Clear();
            float health = hq.health;
            var bowman = Play.Spawn<Bowman>(s, 500, 200);
            for (int i = 0; i < 30; i++)
                Play.Step(s, 100);
            Assert.True(bowman.isAttacking);
            // The bowman attacks from range, so its right edge stops short of the HQ.
            Assert.True(bowman.pos.X + bowman.width < hq.pos.X);
            Assert.True(hq.health < health);
            var bar = Play.Get<Rectangle>(Play.Get<HealthBar>(s, "hqHealth"), "rect");
            // The bar scales 5.1 px per health point, so 80 health would give (int)(80 × 5.1) =
            // 408 px.
            Assert.Equal((int)(hq.health * (510 / 100f)), bar.Width);
        });

        [Fact]
        public void ClickingAnEnemyHurtsAndKillsIt() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var farmer = Play.Spawn<Farmer>(s, 100, 100);

            // The first click deals the starting click damage of 5, halving the farmer's health.
            Play.Click(s, 105, 105);
            Assert.Equal(5f, farmer.health);
            Play.Click(s, 105, 105);

            Assert.Empty(Play.Enemies(s));
            // The second click killed it: its reward is added to the starting 1000, and one death
            // shadow and one "+ 15" balloon appear.
            Assert.Equal(1000ul + farmer.Money, s.money);
            Assert.Single(Play.Get<List<DeathShadow>>(s, "deathShadows"));
            var balloon = Assert.Single(Play.Get<List<TextBalloon>>(s, "balloons"));
            Assert.Equal("+ 15", Play.Get<string>(balloon, "text"));
        });

        [Fact]
        public void BuildingBarPlacesEachBuildingAndRefusesBadSpots() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var buildings = Play.Buildings(s);
            var kinds = new[] { typeof(Mine), typeof(SatanJuice), typeof(Rock), typeof(UraniumShooter), typeof(RadonShooter), typeof(PlutoniumShooter) };
            // Enough money for every building, so that only selection and placement are tested.
            s.money = 100000;
            for (int i = 0; i < kinds.Length; i++)
            {
                // Bar slots are 28 px apart from x 321. Slot i places building i at x 40 + 60i, at
                // list index i + 1 behind the HQ.
                Play.Click(s, 321 + 28 * i, 430);
                Assert.Equal(i, s.bbSelectedID);
                Play.Click(s, 40 + 60 * i, 100);
                Assert.IsType(kinds[i], buildings[i + 1]);
                // A right press and release clears the selection to -1 before the next round.
                Play.Step(s, 1, right: true);
                Play.Step(s, 1);
                Assert.Equal(-1, s.bbSelectedID);
            }
            // Each placement is charged once, in bar order: 20, 100, 250, 1500, 1000, 10000.
            Assert.Equal(100000ul - 20 - 100 - 250 - 1500 - 1000 - 10000, s.money);

            // A mine again: over the first mine, over an enemy, then short of its 20.
            Play.Click(s, 321, 430);
            // These are three refused placements: over the first mine, over a farmer, and at 19
            // money, one short of the price of 20.
            Play.Click(s, 45, 105);
            Play.Spawn<Farmer>(s, 500, 300);
            Play.Click(s, 505, 305);
            s.money = 19;
            Play.Click(s, 500, 200);
            // None of them added a building or took money.
            Assert.Equal(7, buildings.Count);
            Assert.Equal(19ul, s.money);
        });

        [Fact]
        public void ShiftRightClickRemovesABuildingButNotTheHq() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var hq = Play.Hq(s);
            Play.Build<Rock>(s, 300, 200);
            // Shift stays held until Play.Run releases all keys.
            Play.Press(Keys.LeftShift);

            // A right click at (700, 200) removes nothing. The right press over the rock removes
            // it within that frame.
            Play.Step(s, 1, 700, 200, right: true);
            Play.Step(s, 1, 700, 200);
            Play.Step(s, 1, 305, 205, right: true);

            Assert.Equal(new Building[] { hq }, Play.Buildings(s));
        });

        [Fact]
        public void StoreSellsEachUpgradeOnlyForItsPrice() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var hq = Play.Hq(s);
            var menu = Play.Get<BuyMenu>(s, "bmenu");
            // Points inside the store's buttons: a left column at x 25 with rows 30 px apart, a
            // right column at x 255, and click damage at y 405.
            var health = new Point(25, 45);
            var gunman = new Point(25, 75);
            var repair = new Point(25, 105);
            var repairGuy = new Point(25, 135);
            var speed = new Point(255, 45);
            var damage = new Point(255, 75);
            var click = new Point(25, 405);
            // A click at (740, 25) toggles the store: it opens here and closes at the end.
            Play.Click(s, 740, 25);
            Assert.True(menu.show);

            // 24 is one below the cheapest prices of 25, so none of the seven clicks may change
            // anything.
            s.money = 24;
            foreach (var p in new[] { health, gunman, repair, repairGuy, speed, damage, click })
                Play.Click(s, p.X, p.Y);
            Assert.Equal(24ul, s.money);
            Assert.Equal(100, hq.MaxHealth);
            Assert.Equal(0, hq.peopleWhoAreShooting + hq.repairGuys);
            Assert.Equal(0.59f, hq.bulletSpeed);
            Assert.Equal(3f, hq.bulletDamage);
            Assert.Equal(5f, Play.Get<float>(s, "clickOnEnemyDamage"));

            s.money = 10000;
            Play.Click(s, health.X, health.Y);
            // Health costs 25, raises the maximum to 200 and fills health to it.
            Assert.Equal(9975ul, s.money);
            Assert.Equal(200, hq.MaxHealth);
            Assert.Equal(200f, hq.health);
            Play.Click(s, gunman.X, gunman.Y);
            Assert.Equal(9475ul, s.money);
            Assert.Equal(1, hq.peopleWhoAreShooting);
            hq.health = 150;
            Play.Click(s, repair.X, repair.Y);
            Assert.Equal(9450ul, s.money);
            // Repair restores the HQ from 150 to its maximum of 200.
            Assert.Equal(200f, hq.health);
            Play.Click(s, repairGuy.X, repairGuy.Y);
            Assert.Equal(8950ul, s.money);
            Assert.Equal(1, hq.repairGuys);
            Play.Click(s, speed.X, speed.Y);
            Assert.Equal(8850ul, s.money);
            // Speed adds 0.5 to 0.59. Damage and click damage each add 1.
            Assert.Equal(1.09f, hq.bulletSpeed, 3);
            Play.Click(s, damage.X, damage.Y);
            Assert.Equal(8350ul, s.money);
            Assert.Equal(4f, hq.bulletDamage);
            Play.Click(s, click.X, click.Y);
            Assert.Equal(8250ul, s.money);
            Assert.Equal(6f, Play.Get<float>(s, "clickOnEnemyDamage"));

            Play.Click(s, 740, 25);
            Assert.False(menu.show);
        });

        [Fact]
        public void MineJuiceAndRockDoTheirWork() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            var mine = Play.Build<Mine>(s, 100, 200);
            // The farmer walks into the mine. Within 1 s both are gone, and the farmer's reward
            // brings money to 1015.
            Play.Spawn<Farmer>(s, 70, 200);
            for (int i = 0; i < 10; i++)
                Play.Step(s, 100);
            Assert.DoesNotContain(mine, Play.Buildings(s));
            Assert.Empty(Play.Enemies(s));
            Assert.Equal(1015ul, s.money);

            s = Play.EmptyMatch();
            var juice = Play.Build<SatanJuice>(s, 100, 200);
            var burger = Play.Spawn<EvilHamburger>(s, 90, 200);
            Play.Step(s, 10);
            // Each step drains elapsed ms / Main.FPS from the burger's 750 health, while the juice
            // stays standing.
            Assert.Equal(750 - 10 / Main.FPS, burger.health, 3);
            Play.Step(s, 10);
            Assert.Equal(750 - 20 / Main.FPS, burger.health, 3);
            Assert.Contains(juice, Play.Buildings(s));

            s = Play.EmptyMatch();
            var rock = Play.Build<Rock>(s, 300, 200);
            // Only its lower part meets the rock.
            var farmer = Play.Spawn<Farmer>(s, 250, 175);
            for (int i = 0; i < 50; i++)
                Play.Step(s, 100);
            // The farmer stops flush left of the rock and damages it.
            Assert.True(farmer.isAttacking);
            Assert.Equal(rock.pos.X - farmer.width, farmer.pos.X);
            Assert.True(rock.health < 1000);
        });

        [Theory]
        [InlineData(typeof(UraniumShooter))]
        [InlineData(typeof(RadonShooter))]
        [InlineData(typeof(PlutoniumShooter))]
        public void TowersShootAndRadonPushes(Type kind) => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            // Built directly at (400, 200) with a 32×40 size, whatever the type.
            var tower = (ShootingBuilding)Activator.CreateInstance(kind, new Dimension2D(32, 40), new Vector2(400, 200));
            Play.Buildings(s).Add(tower);
            var boss = Play.Spawn<Missingno>(s, 300, 190);
            var shots = Play.Get<List<Bullet>>(s, "eBullets");

            // One full BulletInterval and then 1 ms yield exactly one bullet with the tower's
            // bullet texture.
            Play.Step(s, tower.BulletInterval);
            Play.Step(s, 1);
            var shot = Assert.Single(shots);
            Assert.Equal(tower.BulletID, shot.texID);
            Assert.Equal(kind == typeof(RadonShooter), shot is PushBullet);
            // Steps until the bullet list empties, at most 400 ms.
            for (int i = 0; i < 40 && shots.Count > 0; i++)
                Play.Step(s, 10);

            // Exactly one hit landed on the boss's 25000 health, and only radon pushed it more
            // than 5 px left.
            Assert.Equal(25000 - tower.BulletDamage, boss.health);
            Assert.Equal(kind == typeof(RadonShooter), boss.pos.X < 295);
        });

        [Fact]
        public void WaveEndsWhenAllIsSpentAndWaitsForEnter() => Play.Run(() =>
        {
            var s = Play.Match();
            var groups = Play.Get<uint[]>(s, "enemyGroupsToSpawn");
            // Until the farmer groups are spent and the field is clear, each round spawns the next
            // group with a 10 s step or clicks the first enemy 1 px inside its corner.
            for (int i = 0; i < 200 && (groups[0] > 0 || Play.Enemies(s).Count > 0); i++)
            {
                Assert.False(Play.Get<bool>(s, "nextWavePending"));
                if (Play.Enemies(s).Count == 0)
                    Play.Step(s, 10000);
                else
                    Play.Click(s, (int)Play.Enemies(s)[0].pos.X + 1, (int)Play.Enemies(s)[0].pos.Y + 1);
            }
            // Once all enemies are spent, a 1 s step marks wave 2 pending while the wave counter
            // stays at 1.
            Play.Step(s, 1000);
            Assert.True(Play.Get<bool>(s, "nextWavePending"));
            Assert.Equal(1u, Play.Get<uint>(s, "wave"));

            // Enter starts wave 2.
            Play.Press(Keys.Enter);
            Play.Step(s, 1);
            Assert.False(Play.Get<bool>(s, "nextWavePending"));
            Assert.Equal(2u, Play.Get<uint>(s, "wave"));

            // Ending wave 5 shows an achievement box, and a click at (400, 225) inside it
            // dismisses it.
            Play.Set(s, "wave", 5u);
            Array.Clear(Play.Get<uint[]>(s, "enemyGroupsToSpawn"));
            Play.Enemies(s).Clear();
            Play.Step(s, 1);
            var achievements = Play.Get<AchievementSystem>(s, "asys");
            Assert.NotNull(Play.Get<object>(achievements, "ca"));
            Play.Click(s, 400, 225);
            Assert.Null(Play.Get<object>(achievements, "ca"));
        });

        [Fact]
        public void GameIsOverWhenTheHqFalls() => Play.Run(() =>
        {
            var s = Play.EmptyMatch();
            // The HQ has 1 health and a farmer starts right beside it. Only the second 100 ms step
            // ends the game.
            Play.Hq(s).health = 1;
            Play.Spawn<Farmer>(s, 625, 200);
            Play.Step(s, 100);
            Assert.False(Play.Get<bool>(s, "gameOver"));
            Play.Step(s, 100);

            Assert.True(Play.Get<bool>(s, "gameOver"));
            // Slot 0 no longer holds a Headquarter.
            Assert.IsNotType<Headquarter>(Play.Buildings(s)[0]);
            // Drawing the game-over state must not throw.
            var sb = new SpriteBatch(Play.Device);
            sb.Begin();
            s.Draw(sb, Play.Game.Content.Load<SpriteFont>("other/font"), Play.Game.Content.Load<SpriteFont>("other/mf"));
            sb.End();
        });

        [Fact]
        public void F2SavesScreenshotsIntoTheirFolder() => Play.Run(() =>
        {
            var game = Play.Start();
            // Emptying the folder makes the count below cover only this test's shots.
            if (Directory.Exists("Screenshots"))
                Directory.Delete("Screenshots", true);

            // Held for two frames, then pressed again.
            Play.Press(Keys.F2);
            // Holding F2 for two frames saves one shot, and a fresh press saves a second.
            game.RunOneFrame();
            game.RunOneFrame();
            Play.Press();
            game.RunOneFrame();
            Play.Press(Keys.F2);
            game.RunOneFrame();

            var shots = Directory.GetFiles("Screenshots", "*.png");
            Assert.Equal(2, shots.Length);
            foreach (var shot in shots)
            {
                var head = File.ReadAllBytes(shot);
                // A PNG's IHDR chunk stores width at bytes 16–19 and height at 20–23, big-endian.
                Assert.Equal(800, head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19]);
                Assert.Equal(450, head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]);
            }
        });
    }
}
