/*
 * Main base: a shooting building whose fire rate scales with the number of shooters and which
 * heals over time through repair workers. Update runs two timers, one that spawns arrows at the
 * enemy FindEnemy picks and one that calls Repair. Repair and UpgradeHealth raise static events
 * that are shared by all instances.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class Headquarter : ShootingBuilding
    {
        public delegate void EventHandler();
        public static event EventHandler OnHealthChange;
        public static event EventHandler OnMaxHealthChange;

        public ushort peopleWhoAreShooting;
        public ushort repairGuys;
        public int MaxHealth = 100;
        public uint HealthUpgradeCosts = 25, BulletDamageUpgradeCosts = 500;

        Random ran = new Random();
        public float bulletDamage = 3f, bulletSpeed = 0.59f;
        private const float repairInterval = 1250f;
        private ushort shootingInterval = 1000, nHealthUpgrades = 0;
        private float repairDeltaTime;

        public override ushort ID
        {
            get { return (ushort)TextureID.hq; }
        }

        public override Dimension2D Range
        {
            get { return new Dimension2D(Main.ScreenWidth - width, Main.ScreenHeight); }
        }

        public override ushort BulletID
        {
            get { return (ushort)TextureID.arrow; }
        }

        public override float BulletDamage
        {
            get { return bulletDamage; }
        }

        public override float BulletSpeed
        {
            get { return bulletSpeed; }
        }

        public override float BulletInterval
        {
            get { return shootingInterval; }
        }

        public Headquarter(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            health = MaxHealth;
            // Shrinks the width after the base constructor has already computed relShootingPos
            // from the original width; Range uses the reduced width.
            width -= 8;
        }

        public override void Update(float delta, ref List<Enemy> enemys, ref List<Bullet> bullets)
        {
            //Shooting time?
            bool sound_played = false;
            // The interval is divided by the shooter count, for example 1000 / 4 = 250 between
            // arrows. With zero shooters the float division gives infinity, so the loop is
            // skipped. A while loop lets a long frame fire several arrows, but the sound plays
            // only once per call.
            while (shootingDeltaTime >= BulletInterval / peopleWhoAreShooting)
            {
                shootingDeltaTime -= BulletInterval / peopleWhoAreShooting;
                //Look for enemys...
                int en = FindEnemy(ref enemys);

                // The interval is spent even when nothing is in range. Arrows start 8 px in from
                // the left edge, at a random height within a quarter of the height around the
                // center; Next's upper bound is exclusive, hence the +1.
                if (en == -1) continue;

                //Add new bullet.
                bullets.Add(new Bullet(BulletID, new Vector2(pos.X + 8, pos.Y + height / 2 + ran.Next(-height / 4, height / 4 + 1)),
                    new Vector2(enemys[en].pos.X + enemys[en].width / 2, enemys[en].pos.Y + enemys[en].height / 2), BulletSpeed, BulletDamage));

                if (!sound_played)
                {
                    Sound.PlayRandom("bow1");
                    sound_played = true;
                }
            }

            // Time accrues only while someone is shooting, so no backlog builds up with zero
            // shooters.
            if (peopleWhoAreShooting > 0)
            {
                shootingDeltaTime += (delta);
            }

            // Repairs use the same scheme: 1250 / repairGuys between single-point heals, and an
            // infinite interval with no workers.
            while (repairDeltaTime >= repairInterval / repairGuys)
            {
                repairDeltaTime -= repairInterval / repairGuys;
                Repair(1);
            }

            if(repairGuys > 0)
                repairDeltaTime += delta;
        }

        /// <summary>
        /// Clamps at MaxHealth. With MaxHealth 100, health 99.5 and howMany 1, 99.5 &gt; 99, so
        /// health becomes 100.
        /// </summary>
        public void Repair(ushort howMany)
        {
            if (health > MaxHealth - howMany)
            {
                health = MaxHealth;
            }
            else
            {
                health += howMany;
            }
            OnHealthChange();
        }

        /// <summary>
        /// Each upgrade adds 1 damage and makes the next one 500 dearer: 500, 1000, 1500.
        /// </summary>
        public void UpgradeBulletDamage()
        {
            bulletDamage++;
            BulletDamageUpgradeCosts += 500;
        }

        /// <summary>
        /// Adds 100 to both current and max health, and raises the next cost by 10 + 5 times the
        /// previous upgrade count: 25, 35, 50, 70.
        /// </summary>
        public void UpgradeHealth()
        {
            MaxHealth += 100;
            health += 100;
            HealthUpgradeCosts += (uint)(10 + 5 * nHealthUpgrades);
            ++nHealthUpgrades;
            OnMaxHealthChange();
        }
    }
}
